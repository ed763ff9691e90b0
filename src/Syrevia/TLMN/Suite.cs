using System;
using System.Collections.Generic;
using System.Linq;

namespace Syrevia.TLMN
{
    /// <summary>
    /// A group of cards: its cards ascending, their face values, its shape and the rank the
    /// advanced bot gives it. Groups sort by rank, then by top card, so Bo[0] is the one to lead.
    /// </summary>
    public class Suite : IComparable<Suite>
    {
        public List<int> cardList;
        public List<int> valueList;
        public SuiteType suiteType;
        public SuiteRank suiteRank;

        public int Count
        {
            get
            {
                return cardList.Count;
            }
        }

        public Suite(List<int> cards)
        {
            cardList = new List<int>(cards);
            cardList.Sort();
            // Face value is ceil(number / 4): 3 to 14 for 3 to A, and 15 for the 2s.
            valueList = cardList.Select(c => (int)Math.Ceiling((double)c / 4)).ToList();
            suiteType = GetSuiteType();
        }

        /// <summary>
        /// Same value: BO_NGANG. Three or more pairs of consecutive values below 15: DOI_THONG.
        /// Three or more consecutive values below 15, one card each: BO_DOC.
        /// </summary>
        private SuiteType GetSuiteType()
        {
            if (Count < 2)
            {
                return SuiteType.KHONG_BO;
            }
            if (valueList.All(v => v == valueList[0]))
            {
                return SuiteType.BO_NGANG;
            }
            if (valueList[Count - 1] == 15)
            {
                return SuiteType.KHONG_BO;
            }
            bool pairs = Count >= 6 && Count % 2 == 0;
            bool straight = Count >= 3;
            for (int i = 1; i < Count; i++)
            {
                straight = straight && valueList[i] == valueList[i - 1] + 1;
                pairs = pairs && valueList[i] == valueList[i - 1] + (i % 2 == 0 ? 1 : 0);
            }
            if (pairs)
            {
                return SuiteType.DOI_THONG;
            }
            return straight ? SuiteType.BO_DOC : SuiteType.KHONG_BO;
        }

        /// <summary>
        /// A pair run or a four-of-a-kind, or a group whose top value is hard to beat with this
        /// many players still in: A or 2 with four, K and up with three, Q and up with two.
        /// </summary>
        public bool isStrong(int totalPlayer)
        {
            if (suiteType == SuiteType.DOI_THONG || (suiteType == SuiteType.BO_NGANG && Count == 4))
            {
                return true;
            }
            return valueList[Count - 1] >= 10 + totalPlayer;
        }

        public int CompareTo(Suite other)
        {
            int result = suiteRank.CompareTo(other.suiteRank);
            if (result != 0)
                return result;
            result = cardList[Count - 1].CompareTo(other.cardList[other.Count - 1]);
            if (result != 0)
                return result;
            return Count.CompareTo(other.Count);
        }
    }
}
