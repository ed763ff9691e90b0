/*
 * Holds a bot's name, star count and avatar resource path, built under the bot avatar folder.
 */
using UnityEngine;

namespace Syrevia.TLMN{
    public class Bot
    {
        public string Name;
        public string Avatar;
        public int Star;
        public Bot(string name, int star)
        {
            Name = name;
            Avatar = "Sprites/Avatar/Bot/"+name;
            Star = star;
        }
        /// <summary>
        /// For an avatar file name other than the bot's name.
        /// </summary>
        public Bot(string name, string avatar, int star)
        {
            Name = name;
            Avatar = "Sprites/Avatar/Bot/" + avatar;
            Star = star;
        }
    }
}
