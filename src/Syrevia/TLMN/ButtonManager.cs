/*
 * Handles UI button clicks by calling into the GameManager assigned to gm. Several handlers only
 * delegate. The settings handler plays a click sound, sets the pause flag and animates the
 * settings panel. The clear-selection handler deselects every card in the first player's hand,
 * lays the hand out again and hides its own button.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace Syrevia.TLMN{
    public class ButtonManager : MonoBehaviour
    {
        public GameManager gm;

        public void Back_OnClick()
        {
            gm.PlayerLeaveRoom();
        }

        public void Setting_OnClick()
        {
            gm.goSetting.GetComponent<SettingManager>().SoundPlay(Audios.AUDIO_BUTTON_CLICK);
            SettingData.IsPause = true;
            StartCoroutine(Commons.MoveObjectToPos(gm.goSetting, gm.goSetting.transform.position, 
                                                    Vector3.one, 0.3f, isAnimationRight: true));
        }

        public void Ready_OnClick()
        {
            gm._btnReady.gameObject.SetActive(false);
            gm.PlayerReady();
        }

        public void DanhBai_OnClick()
        {
            gm.PlayerDanhBai();
        }

        public void BoChon_OnClick()
        {
            for (int i = 0; i < gm.players[0].CardInHand.Count; i++)
            {
                int c = gm.players[0].CardInHand[i];
                // Card value c is found at index c - 9 of the card list.
                Card card = gm._cardList[c - 9].GetComponent<Card>();
                if (card.wasSelected == true)
                {
                    card.wasSelected = false;
                }
            }
            gm.MoveUserCardToPos(0);
            gm._btnBoChon.SetActive(false);
        }

        public void BoLuot_OnClick()
        {
            gm.PlayerBoLuot();
        }
    }
}
