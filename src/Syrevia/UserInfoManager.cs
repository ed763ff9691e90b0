/*
 * Edits the player's name and avatar, storing both in SettingData. Awake fills the name field,
 * shows the saved avatar and builds the avatar picker. Picking an item or finishing the name edit
 * writes straight to SettingData. The back button may pay a one-time reward before reloading
 * HomeManager and moving the panels.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Syrevia
{
    public class UserInfoManager : MonoBehaviour
    {
        public GameObject goHome;
        public GameObject goUserInfo;
        public GameObject goSetting;
        public DialogBox winCashDialog;
        public InputField txtName;
        public Image imgAvatar;
        public GameObject goScrollAvatar;

        private void Awake()
        {
            txtName.text = SettingData.UserName;
            // UserAvatar holds a Resources path; empty means none was picked, so avatar0 is shown.
            if (SettingData.UserAvatar.Length == 0) imgAvatar.sprite = Resources.Load<Sprite>("Sprites/Avatar/avatar0");
            else imgAvatar.sprite = Resources.Load<Sprite>(SettingData.UserAvatar);

            BindAvatar();
        }

        public void btnBack_OnClick()
        {
            goSetting.GetComponent<SettingManager>().SoundPlay(Audios.AUDIO_BUTTON_CLICK);
            // Unlike RankManager's back button, this reward needs both a name and an avatar, and
            // it also shows a dialog.
            if (SettingData.IsFirstChangeInfo && SettingData.UserAvatar.Length > 0 && SettingData.UserName.Length > 0)
            {
                SettingData.UserCash += 100000;
                SettingData.IsFirstChangeInfo = false;

                winCashDialog.Show("Thưởng tạo thông tin cá nhân", "Chúc mừng bạn nhận được $100.000 tạo thông tin cá nhân");
            }
            goHome.GetComponent<HomeManager>().Load();
            StartCoroutine(Commons.MoveObjectToPos(goHome, goHome.transform.position, Vector3.one, 0.3f));
            StartCoroutine(Commons.MoveObjectToPos(goUserInfo, goUserInfo.transform.position, new Vector3(0, 1, 1), 0.3f));
        }

        public void UserName_EndEdit()
        {
            SettingData.UserName = txtName.text;
        }

        void BindAvatar()
        {
            // Builds eight items, avatars 1 to 8; avatar is declared inside the loop, so each
            // click listener keeps its own path.
            for (int i = 1; i < 9; i++)
            {
                GameObject item = Instantiate(Resources.Load<GameObject>("Prefaps/AvatarItem"));
                item.name = "avatar" + i;
                string avatar = "Sprites/Avatar/Human/" + i;
                AvatarEntity entity = item.GetComponent<AvatarEntity>();
                entity.imgAvatar.sprite = Resources.Load<Sprite>(avatar);
                entity.btnSelect.onClick.AddListener(() => ChangeAvatar(avatar));

                // SetParent keeps world transforms by default, so scale and depth are reset to fit
                // the scroll content.
                item.transform.SetParent(goScrollAvatar.transform);
                item.transform.localScale = Vector3.one;
                item.transform.localPosition = new Vector3(item.transform.localPosition.x, item.transform.localPosition.y, 0);
            }
        }

        void ChangeAvatar(string avatar)
        {
            goSetting.GetComponent<SettingManager>().SoundPlay(Audios.AUDIO_BUTTON_CLICK);
            imgAvatar.sprite = Resources.Load<Sprite>(avatar);
            SettingData.UserAvatar = avatar;
        }
    }
}
