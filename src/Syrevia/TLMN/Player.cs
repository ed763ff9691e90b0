using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Syrevia.TLMN
{
    /// <summary>
    /// One seat at the table: who sits there, the hand with the groups the bots read, the place
    /// and pass of the current hand, and the texts and images that show it.
    /// </summary>
    public class Player : MonoBehaviour
    {
        public Text txtName;
        public Text txtCash;
        public Text txtStar;
        public Text txtCardNumber;
        public Text txtAffect;
        public Text txtCashAffect;
        public Image imgAvatar;
        public Image progressTimer;

        public int playerIndex; //vị trí trong GameManager.players
        public List<int> CardInHand = new List<int>();
        public int ThuHang = -1; //thứ hạng, -1 khi chưa về
        public bool BoLuot;
        public int checkAnTrang = -1; //ThoiHang.NA_ khi ăn trắng
        public int CardDemLaWin;
        public List<List<int>> tap_bo_ngang = new List<List<int>>();
        public List<List<int>> tap_bo_doc = new List<List<int>>();
        public List<List<int>> tap_doi_thong = new List<List<int>>();
        public List<List<int>> bo_groups = new List<List<int>>();
        public List<CardSort> listCardSort = new List<CardSort>();

        private double _userCash;
        private double _userStar;
        private string _displayName = string.Empty;
        private string _userAvatar = string.Empty;

        public double UserCash
        {
            get { return _userCash; }
            set
            {
                _userCash = value;
                txtCash.text = string.Format("{0:N0}", value);
            }
        }

        public double UserStar
        {
            get { return _userStar; }
            set
            {
                _userStar = value;
                txtStar.text = value.ToString();
            }
        }

        public string DisplayName
        {
            get { return _displayName; }
            set
            {
                _displayName = value;
                txtName.text = value;
            }
        }

        /// <summary>
        /// A resource path; an empty one shows the default avatar.
        /// </summary>
        public string UserAvatar
        {
            get { return _userAvatar; }
            set
            {
                _userAvatar = value;
                imgAvatar.sprite = Resources.Load<Sprite>(value.Length == 0 ? "Sprites/Avatar/avatar0" : value);
            }
        }

        public void SetPlayerInfo(string userId, string userType, string displayName, double userCash, string userAvatar, double userStar)
        {
            DisplayName = displayName;
            UserCash = userCash;
            UserAvatar = userAvatar;
            UserStar = userStar;
        }

        /// <summary>
        /// Empties the seat for a new hand.
        /// </summary>
        public void ClearGameInfo()
        {
            CardInHand = new List<int>();
            ThuHang = -1;
            BoLuot = false;
            checkAnTrang = -1;
            CardDemLaWin = 0;
            txtAffect.text = string.Empty;
            txtCashAffect.text = string.Empty;
            progressTimer.fillAmount = 0f;
        }

        /// <summary>
        /// The count of cards left, shown on a bot's seat.
        /// </summary>
        public void ReloadCardNumber(bool isShow)
        {
            txtCardNumber.text = CardInHand.Count.ToString();
            txtCardNumber.gameObject.SetActive(isShow);
        }

        /// <summary>
        /// A place or a chop on the seat; a win shows bright, a loss dim.
        /// </summary>
        public void ShowAffect(string message, PlayerAffectType affectType)
        {
            txtAffect.text = message;
            switch (affectType)
            {
                case PlayerAffectType.NHAT:
                case PlayerAffectType.EARN_CASH:
                    txtAffect.color = new Color(1f, 0.85f, 0f, 1f);
                    break;
                case PlayerAffectType.NOTHING:
                    txtAffect.color = Color.white;
                    break;
                default:
                    txtAffect.color = new Color(0.6f, 0.6f, 0.6f, 1f);
                    break;
            }
        }

        public void ShowCashAffect(double cash)
        {
            txtCashAffect.text = (cash > 0 ? "+" : string.Empty) + string.Format("{0:N0}", cash);
        }
    }
}
