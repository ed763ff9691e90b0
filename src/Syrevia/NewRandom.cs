/*
 * Static helpers draw coin flips, integer ranges and percentage rolls from one shared
 * System.Random.
 */
using System;
using System.Collections.Generic;

namespace Syrevia {
public class NewRandom {
        private static Random rand = new Random();

        public NewRandom() {
        }

        public static bool randomBoolean() {
            if (rand == null) {
                rand = new Random();
            }
            int rt = rand.Next(100000);
            if (rt % 2 == 0) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Both bounds are inclusive. For min 1 and max 6, Next(600) gives 0–599, and taking mod 6
        /// and adding 1 gives 1–6.
        /// </summary>
        public static int randomInt(int min, int max) {
            if (rand == null) {
                rand = new Random();
            }
            int rt = rand.Next((max - min + 1) * 100);
            rt = (rt % (max - min + 1)) + min;
            return rt;
        }

        /// <summary>
        /// The roll is 0–99. With percent 30, rolls 0–29 return true.
        /// </summary>
        public static bool randomPercent(int percent) {
            if (rand == null) {
                rand = new Random();
            }
            int rt = rand.Next(10000);
            rt = rt % 100;
            if (rt < percent) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The entries are weights in percent. For [20, 30], a roll of 35 returns 1 and a roll of
        /// 70 returns -2, because it falls past the total. A total above 100 returns -1 without
        /// rolling.
        /// </summary>
        public static int randomPercent(List<int> perList) {
            if (rand == null) {
                rand = new Random();
            }
            int sum = 0;
            int i = 0;
            for (i = 0; i < perList.Count; i++) {
                sum += perList[i];
            }
            if (sum > 100) {
                return -1;
            }
            int rt = rand.Next(10000);
            rt = rt % 100;
            sum = 0;
            for (i = 0; i < perList.Count; i++) {
                sum += perList[i];
                if (rt < sum) {
                    return i;
                }
            }
            return -2;
        }
    }
    }
