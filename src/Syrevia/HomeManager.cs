using UnityEngine;
using UnityEngine.UI;

namespace Syrevia
{
    /// <summary>
    /// Home screen: the user's name, cash, stars and avatar beside the menu.
    /// </summary>
    public class HomeManager : MonoBehaviour
    {
        public Text txtName;
        public Text txtCash;
        public Text txtStar;
        public Image imgAvatar;

        void Start()
        {
            Load();
            Waiting.Stop();
        }

        /// <summary>
        /// Refreshes the user info from SettingData; the profile and leaderboard screens call it on
        /// their way back.
        /// </summary>
        public void Load()
        {
            txtName.text = SettingData.UserName;
            txtCash.text = string.Format("{0:N0}", SettingData.UserCash);
            txtStar.text = SettingData.UserStar.ToString();
            if (SettingData.UserAvatar.Length == 0) imgAvatar.sprite = Resources.Load<Sprite>("Sprites/Avatar/avatar0");
            else imgAvatar.sprite = Resources.Load<Sprite>(SettingData.UserAvatar);
        }
    }
}
