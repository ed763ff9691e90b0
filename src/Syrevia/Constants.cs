/*
 * Static string settings and sound names live beside a DialogBox component that writes a title and
 * message, then starts a 0.3 second Commons coroutine to grow or shrink its panel.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;
using System;

namespace Syrevia
{
    public class Constants
    {
        public static string baseUrl = "http://game.example";

        public static string ADMOB_KEY = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
        public static string RATE_URL = "https://play.google.com/store/apps/details?id=com.example.cardgame";
    }

    public class Audios
    {
        public static string AUDIO_CHAT_DAC_BIET = "chat_dac_biet";
        public static string AUDIO_HA_BAI = "ha_bai";
        public static string AUDIO_CHIA_BAI = "chia_bai";
        public static string AUDIO_LOSE = "lose";
        public static string AUDIO_WINNER = "winer";
        public static string AUDIO_BUTTON_CLICK = "button_click";
    }

    public class DialogBox : MonoBehaviour
    {
        public GameObject goDialogBox;
        public Text txtTitle;
        public Text txtContent;

        public void Show(string title, string msg)
        {
            // A null title throws here, since ToUpper is called on it.
            txtTitle.text = title.ToUpper();
            txtContent.text = msg;
            // Show targets Vector3.one and Hide targets Vector3.zero. Both start from the panel's
            // current position, and the coroutine runs on this component.
            StartCoroutine(Commons.MoveObjectToPos(goDialogBox, goDialogBox.transform.position, Vector3.one, 0.3f));

            Waiting.Stop();
        }

        public void Hide()
        {
            StartCoroutine(Commons.MoveObjectToPos(goDialogBox, goDialogBox.transform.position, Vector3.zero, 0.3f));
        }
    }
}
