/*
 * Holds one split of a hand into groups (Bo) and leftover values (Le), and orders such splits
 * through CompareTo. The copy constructor builds new Bo and Le lists, making each Suite anew from
 * the source's card list. CompareTo applies its tests in order and returns at the first that
 * differs: fewer leftovers below 60, a larger leftover sum, a higher group bonus score, more cards
 * in groups, fewer groups, a larger smallest group, then a higher top value in that group.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using UnityEngine;

namespace Syrevia.TLMN{
    public class CardSort : IComparable<CardSort>{
        public List<Suite> Bo;
        public List<int> Le;

        public CardSort()
        {
            Bo = new List<Suite>();
            Le = new List<int>();
        }

        public CardSort(CardSort newCS)
        {
            Bo = new List<Suite>();
            for (int i = 0; i < newCS.Bo.Count; i++)
            {
                Suite s = new Suite(newCS.Bo[i].cardList);
                Bo.Add(s);
            }
            Le = new List<int>(newCS.Le);
        }

        public int CompareTo(CardSort other){
            int result = 0;
            int numLe_1 = 0, numLe_2 = 0;
            int numCard_1 = 0, numCard_2 = 0;
            int cScoreCard_1 = 0, cScoreCard_2 = 0;
            // Every Le value adds to the sum, but only values below 60 count toward the leftover
            // count.
            for (int i = 0; i < this.Le.Count; i++)
            {
                numCard_1 += Le[i];
                if (Le[i] < 60)
                    numLe_1++;
            }
            for (int i = 0; i < other.Le.Count; i++)
            {
                numCard_2 += other.Le[i];
                if (other.Le[i] < 60)
                    numLe_2++;
            }

            // The arguments are swapped so that fewer leftovers ranks higher: 1 here against 3
            // there gives a positive result.
            result = numLe_2.CompareTo(numLe_1);
            if (result != 0)
                return result;

            // Not swapped, so a larger leftover sum ranks higher.
            result = numCard_1.CompareTo(numCard_2);
            if (result != 0)
                return result;

            // Bonus scoring: DOI_THONG with Count 6 scores 3 and with any other Count scores 5;
            // BO_NGANG with Count 4 scores 4; other groups score nothing. A DOI_THONG of 8 plus a
            // BO_NGANG of 3 totals 5.
            for (int i = 0; i < this.Bo.Count; i++)
            {
                if (Bo[i].suiteType == SuiteType.DOI_THONG)
                {
                    if (Bo[i].Count == 6)
                        cScoreCard_1 += 3;
                    else
                        cScoreCard_1 += 5;
                }
                else if (Bo[i].suiteType == SuiteType.BO_NGANG)
                {
                    if (Bo[i].Count == 4)
                        cScoreCard_1 += 4;
                }
            }

            for (int i = 0; i < other.Bo.Count; i++)
            {
                if (other.Bo[i].suiteType == SuiteType.DOI_THONG)
                {
                    if (other.Bo[i].Count == 6)
                        cScoreCard_2 += 3;
                    else
                        cScoreCard_2 += 5;
                }
                else if (other.Bo[i].suiteType == SuiteType.BO_NGANG)
                {
                    if (other.Bo[i].Count == 4)
                        cScoreCard_2 += 4;
                }
            }
            result = cScoreCard_1.CompareTo(cScoreCard_2);
            if (result != 0)
                return result;

            numCard_1 = 0;
            numCard_2 = 0;
            // More cards inside groups ranks higher.
            for (int i = 0; i < this.Bo.Count; i++)
            {
                numCard_1 += Bo[i].cardList.Count;
            }
            for (int i = 0; i < other.Bo.Count; i++)
            {
                numCard_2 += other.Bo[i].cardList.Count;
            }
            result = numCard_1.CompareTo(numCard_2);
            if (result != 0)
                return result;

            numCard_1 = this.Bo.Count;
            numCard_2 = other.Bo.Count;
            // Swapped again, so fewer groups ranks higher.
            result = numCard_2.CompareTo(numCard_1);
            if (result != 0)
                return result;

            // Finds the group with the fewest cards, with ties going to the lower first value. The
            // index stays -1 only when Bo is empty, and the first pass compares group 0 with
            // itself.
            int idxSuite_1 = -1;
            for (int i = 0; i < this.Bo.Count; i++)
            {
                if (idxSuite_1 == -1)
                    idxSuite_1 = 0;
                if(Bo[i].cardList.Count < Bo[idxSuite_1].cardList.Count)
                    idxSuite_1 = i;
                else if(Bo[i].cardList.Count == Bo[idxSuite_1].cardList.Count)
                    if(Bo[i].valueList[0] < Bo[idxSuite_1].valueList[0])
                        idxSuite_1 = i;                
            }
            int maxValue_1 = 0;
            if (idxSuite_1 > -1)
            {
                // The top value scans the first cardList.Count entries of that group's valueList.
                for (int k = 0; k < Bo[idxSuite_1].cardList.Count; k++)
                {
                    if (maxValue_1 < Bo[idxSuite_1].valueList[k])
                        maxValue_1 = Bo[idxSuite_1].valueList[k];
                }
            }
            

            int idxSuite_2 = -1;
            for (int i = 0; i < other.Bo.Count; i++)
            {
                if (idxSuite_2 == -1)
                    idxSuite_2 = 0;
                if (other.Bo[i].cardList.Count < other.Bo[idxSuite_2].cardList.Count)
                    idxSuite_2 = i;
                else if (other.Bo[i].cardList.Count == other.Bo[idxSuite_2].cardList.Count)
                    if (other.Bo[i].valueList[0] < other.Bo[idxSuite_2].valueList[0])
                        idxSuite_2 = i;
            }
            int maxValue_2 = 0;
            if (idxSuite_2 > -1)
            {
                for (int k = 0; k < other.Bo[idxSuite_2].cardList.Count; k++)
                {
                    if (maxValue_2 < other.Bo[idxSuite_2].valueList[k])
                        maxValue_2 = other.Bo[idxSuite_2].valueList[k];
                }
            }

            // An empty Bo counts as a smallest group of 0 cards with top value 0. A larger
            // smallest group, then a higher top value, ranks higher, and a split equal on every
            // test returns 0.
            int numCard = idxSuite_1 > -1 ? Bo[idxSuite_1].cardList.Count : 0;
            int numOtherCard = idxSuite_2 > -1 ? other.Bo[idxSuite_2].cardList.Count : 0;
            result = numCard.CompareTo(numOtherCard);
            if (result != 0)
                return result;
            result = maxValue_1.CompareTo(maxValue_2);
            if (result != 0)
                return result;

            return result;
        }

    }
}
