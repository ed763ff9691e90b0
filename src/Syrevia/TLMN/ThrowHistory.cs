using System.Collections.Generic;

namespace Syrevia.TLMN
{
    /// <summary>
    /// One throw on the table: the seat's index in GameManager.players and the cards thrown.
    /// </summary>
    public class ThrowHistory
    {
        public int playerIdx;
        public List<int> CardThrow = new List<int>();
    }
}
