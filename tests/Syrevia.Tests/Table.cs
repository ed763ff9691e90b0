using System.Linq;
using SimpleJSON;
using Syrevia;
using Syrevia.TLMN;
using UnityEngine;

/// <summary>
/// Starts the example's Game scene, from a fresh deal or from a saved hand that LoadGame reads,
/// and plays it by the example's commands.
/// </summary>
public abstract class Table : Prefs
{
    protected Host host;
    protected string screen;

    protected GameManager gm { get { return host.Game; } }

    protected void Start(params string[] options)
    {
        host = new Host(options);
        screen = host.View();
    }

    protected string Do(string command)
    {
        return screen = host.Do(command);
    }

    /// <summary>
    /// A saved hand: hands[0] is the user's, bots have no stars (so they always play the easy way),
    /// and each throw on the table is its seat followed by its cards, newest last.
    /// </summary>
    protected void Resume(int turn, int[][] hands, int[][] throws, params string[] options)
    {
        JSONNode g = new JSONClass();
        g.Add("_difficult", "1");
        g.Add("_timeRemain", "15");
        g.Add("curPlayerIndex", turn.ToString());
        g.Add("_totalPlayer", hands.Length.ToString());
        g.Add("_totalBoLuot", "0");
        g.Add("_totalZeroCards", "0");
        g.Add("_lastZeroIndex", "-1");
        g.Add("_lastPlayIndex", throws.Length > 0 ? throws.Last()[0].ToString() : "-1");
        JSONArray table = new JSONArray();
        foreach (int[] t in throws)
        {
            JSONNode th = new JSONClass();
            th.Add("playerIdx", t[0].ToString());
            th.Add("CardThrow", Cards(t.Skip(1).ToArray()));
            table.Add(th);
        }
        g.Add("_cardThrowList", table);
        JSONArray seats = new JSONArray();
        for (int i = 0; i < hands.Length; i++)
        {
            JSONNode p = new JSONClass();
            p.Add("BoLuot", "False");
            p.Add("ThuHang", "-1");
            p.Add("DisplayName", "Bot" + i);
            p.Add("UserAvatar", string.Empty);
            p.Add("UserStar", "0");
            p.Add("CardInHand", Cards(hands[i]));
            seats.Add(p);
        }
        g.Add("players", seats);
        SettingData.SaveGame = g.ToString();
        Start(options.Concat(new[] { "--continue" }).ToArray());
    }

    static JSONArray Cards(int[] cards)
    {
        JSONArray a = new JSONArray();
        foreach (int c in cards) a.Add(c.ToString());
        return a;
    }

    protected Player Seat(int i) { return gm.players[i]; }

    /// <summary>
    /// Runs seconds of frames without waiting for the pending coroutines to end.
    /// </summary>
    protected static void Frames(float seconds)
    {
        for (int i = 0; i < seconds / Host.Step; i++) Engine.Frame(Host.Step);
    }
}
