/*
 * Drives the settings panel, mirroring the vibrate, sound and skin values held in SettingData onto
 * the screen and letting the player toggle or cycle them. Awake shows the stored values, and each
 * button handler writes SettingData first and then refreshes the matching visuals. The back button
 * moves the panels and clears SettingData.IsPause once the settings move ends. RankManager and
 * UserInfoManager also call SoundPlay to play button clicks through the shared audioSource.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Syrevia
{
    public class SettingManager : MonoBehaviour
    {
        public GameObject goHome;
        public GameObject goSetting;
        public GameObject btnVibrate;
        public GameObject btnSound;
        public Image imgSkin;
        public Image imgBackground;
        public Image imgBackgroundSelf;
        public AudioSource audioSource;

        private void Awake()
        {
            // Child 1 of each toggle button is shown when the option is on and child 2 when it is
            // off; the same pair is refreshed in the click handlers.
            btnVibrate.transform.GetChild(1).gameObject.SetActive(SettingData.Vibrate);
            btnVibrate.transform.GetChild(2).gameObject.SetActive(!SettingData.Vibrate);

            btnSound.transform.GetChild(1).gameObject.SetActive(SettingData.Sound);
            btnSound.transform.GetChild(2).gameObject.SetActive(!SettingData.Sound);

            Debug.Log("skin: " + SettingData.Skin);
            // Skin is a number used as the sprite name, and the same sprite goes to the skin
            // preview and both backgrounds; imgBackgroundSelf is optional.
            imgSkin.sprite = Resources.Load<Sprite>("Sprites/Background/Skin/" + SettingData.Skin);
            imgBackground.sprite = Resources.Load<Sprite>("Sprites/Background/Skin/" + SettingData.Skin);
            if (imgBackgroundSelf != null)
            {
                imgBackgroundSelf.sprite = Resources.Load<Sprite>("Sprites/Background/Skin/" + SettingData.Skin);
            }

            if (audioSource != null)
            {
                // Sound is muted through volume, so clips still play but at zero.
                audioSource.volume = SettingData.Sound ? 1 : 0;
            }
        }

        public void btnVibrate_OnClick()
        {
            SoundPlay(Audios.AUDIO_BUTTON_CLICK);

            SettingData.Vibrate = !SettingData.Vibrate;

            btnVibrate.transform.GetChild(1).gameObject.SetActive(SettingData.Vibrate);
            btnVibrate.transform.GetChild(2).gameObject.SetActive(!SettingData.Vibrate);
        }

        public void btnSound_OnClick()
        {
            SoundPlay(Audios.AUDIO_BUTTON_CLICK);

            SettingData.Sound = !SettingData.Sound;

            btnSound.transform.GetChild(1).gameObject.SetActive(SettingData.Sound);
            btnSound.transform.GetChild(2).gameObject.SetActive(!SettingData.Sound);

            if (audioSource != null)
            {
                audioSource.volume = SettingData.Sound ? 1 : 0;
            }
        }

        public void btnSkinForward_OnClick()
        {
            SoundPlay(Audios.AUDIO_BUTTON_CLICK);

            SettingData.Skin++;
            // Skins cycle through 1 to 3: from 3 the increment gives 4, which wraps to 1.
            if (SettingData.Skin > 3) SettingData.Skin = 1;
            imgSkin.sprite = Resources.Load<Sprite>("Sprites/Background/Skin/" + SettingData.Skin);
            imgBackground.sprite = Resources.Load<Sprite>("Sprites/Background/Skin/" + SettingData.Skin);
            if (imgBackgroundSelf != null)
            {
                imgBackgroundSelf.sprite = Resources.Load<Sprite>("Sprites/Background/Skin/" + SettingData.Skin);
            }
        }

        public void btnSkinBackward_OnClick()
        {
            SoundPlay(Audios.AUDIO_BUTTON_CLICK);

            // Backward wraps the other way, from 1 to 3.
            if (SettingData.Skin == 1) SettingData.Skin = 3;
            else SettingData.Skin--;
            imgSkin.sprite = Resources.Load<Sprite>("Sprites/Background/Skin/" + SettingData.Skin);
            imgBackground.sprite = Resources.Load<Sprite>("Sprites/Background/Skin/" + SettingData.Skin);
            if (imgBackgroundSelf != null)
            {
                imgBackgroundSelf.sprite = Resources.Load<Sprite>("Sprites/Background/Skin/" + SettingData.Skin);
            }
        }

        public void btnBack_OnClick()
        {
            SoundPlay(Audios.AUDIO_BUTTON_CLICK);
            StartCoroutine(_back());
        }

        IEnumerator _back()
        {
            StartCoroutine(Commons.MoveObjectToPos(goHome, goHome.transform.position, Vector3.one, 0.3f));
            // Only the settings move is awaited, so IsPause is cleared after that coroutine
            // finishes; the home move runs alongside it.
            yield return StartCoroutine(Commons.MoveObjectToPos(goSetting, goSetting.transform.position, new Vector3(0, 1, 1), 0.3f));

            SettingData.IsPause = false;
        }

        public void SoundPlay(string audioName)
        {
            // The clip is looked up by name under Audios/GameSound; with no audioSource the call
            // returns without playing.
            AudioClip clip = Resources.Load<AudioClip>("Audios/GameSound/" + audioName);
            if (audioSource == null) return;
            audioSource.clip = clip;
            audioSource.Play();
        }
    }
}
