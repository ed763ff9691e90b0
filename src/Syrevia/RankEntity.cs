using UnityEngine;
using UnityEngine.UI;

namespace Syrevia
{
    /// <summary>
    /// One leaderboard row: a name with the cash or the count of the chosen tab, and a rank.
    /// </summary>
    public class RankEntity : MonoBehaviour
    {
        public Text txtRank;
        public Text txtName;
        public Text txtValue;

        public void SetInfo(string name, float cash)
        {
            txtName.text = name;
            txtValue.text = string.Format("{0:N0}", cash);
        }

        public void SetInfo(string name, int count)
        {
            txtName.text = name;
            txtValue.text = count.ToString();
        }

        public void SetRank(int rank)
        {
            txtRank.text = rank.ToString();
        }

        /// <summary>
        /// Empties the name and value; the row's place in the list stays.
        /// </summary>
        public void Clear()
        {
            txtName.text = string.Empty;
            txtValue.text = string.Empty;
        }
    }
}
