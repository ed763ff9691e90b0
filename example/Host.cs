/*
 * Drives a scene through typed commands and reports each result as text. The constructor sets the
 * start options, builds the chosen scene through Scenes and runs frames until the game settles.
 * Each Do call turns one command into a button click, a handler call or a simulated mouse press,
 * then runs frames until Engine is no longer busy. While frames run, every new or changed text
 * under the MessageManager node is recorded. View then prints the table or home screen, followed
 * by the recorded texts and the Engine events, and clears both so the next view shows only what
 * came after.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Syrevia;
using Syrevia.TLMN;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The player's part for the scenes: it applies the start options that the room screen would
/// set, runs frames, turns typed commands into clicks and mouse presses, and prints what the
/// screen shows. The game's own scripts do all the work.
/// </summary>
public class Host
{
    /// <summary>
    /// Game time per simulated frame in seconds; "wait 1" runs Math.Round(1 / 0.05) = 20 frames.
    /// </summary>
    public const float Step = 0.05f;
    /// <summary>
    /// Upper bound on frames in RunUntilIdle; at Step that is 4000 × 0.05 = 200 seconds of game
    /// time.
    /// </summary>
    const int FrameCap = 4000;

    /// <summary>
    /// Texts and engine events gathered since the last View, each entry led by a space so they join
    /// after "Since then:".
    /// </summary>
    readonly StringBuilder events = new StringBuilder();
    /// <summary>
    /// Last text seen for each Text object, keyed by reference, so a message is logged once when it
    /// appears or changes, not on every frame.
    /// </summary>
    readonly Dictionary<Text, string> floating = new Dictionary<Text, string>(ReferenceEqualityComparer.Instance);

    public bool Quit { get; private set; }

    /// <summary>
    /// Searched again on each read, so it follows scene changes; it is null on the Home scene,
    /// which is how View tells the two scenes apart.
    /// </summary>
    public GameManager Game { get { return UnityEngine.Object.FindObjectOfType(typeof(GameManager)) as GameManager; } }

    /// <summary>
    /// --stake N, --difficult N, --solo, --demla and --continue, then --scene Game or Home.
    /// </summary>
    public Host(params string[] args)
    {
        List<string> options = args.ToList();
        // Returns the word after the option, or null when the option is missing or is the last
        // word; "--stake 500" gives "500".
        string Value(string option) { int i = options.IndexOf(option); return i >= 0 && i + 1 < options.Count ? options[i + 1] : null; }
        if (Value("--stake") != null) SettingData.GameCash = float.Parse(Value("--stake"));
        if (Value("--difficult") != null) SettingData.Difficult = int.Parse(Value("--difficult"));
        // The three flags are set to false when absent, so every Host sets all of them, not only
        // the ones given.
        SettingData.CheckSolo = options.Contains("--solo");
        SettingData.CheckDemLa = options.Contains("--demla");
        SettingData.IsContinue = options.Contains("--continue");
        // Must come before LoadScene, because it installs the scene builder and prefab factories
        // that loading relies on.
        Scenes.Register();
        Engine.LoadScene(Value("--scene") ?? "Game");
        // Lets the first View see the scene after its start-up work has run.
        RunUntilIdle();
    }

    public static readonly string Help = string.Join(Environment.NewLine,
        "Table: ready, play, pass, clear, leave, settings, tap P..., drag P Q (P, Q: places in your hand),",
        "       close (the dialog); with settings open: sound, vibrate, skin+, skin-, back",
        "Home:  settings sound|vibrate|skin+|skin-|back, profile name TEXT, profile avatar N (1-8),",
        "       profile back, rank FILE, rank tab N (0-2), rank back, close",
        "Any:   scene Game|Home, pause, wait S, quit, help");

    /// <summary>
    /// The button each command clicks, by its path under the canvas.
    /// </summary>
    static readonly Dictionary<string, string> Buttons = new Dictionary<string, string>
    {
        { "ready", "Game/Ready" }, { "play", "Game/Play" }, { "pass", "Game/Pass" }, { "clear", "Game/Clear" },
        { "leave", "Game/Leave" }, { "settings", "Game/Settings" }, { "close", "Dialog/Box/Close" },
        { "sound", "Setting/Sound" }, { "vibrate", "Setting/Vibrate" }, { "skin+", "Setting/SkinForward" },
        { "skin-", "Setting/SkinBackward" }, { "back", "Setting/Back" },
    };

    /// <summary>
    /// Runs one typed command and the frames that follow it; returns its reply and the view.
    /// </summary>
    public string Do(string line)
    {
        // Repeated spaces are dropped, so "tap  1   2" gives the words tap, 1, 2.
        string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return View();
        // "settings sound" becomes "sound" so it maps to Setting/Sound, while "settings" on its
        // own still clicks Game/Settings.
        if (w[0] == "settings" && w.Length > 1) w = w.Skip(1).ToArray();
        string reply = null;
        switch (w[0])
        {
            // Returns before the frame run and the view, so help changes nothing.
            case "help": return Help;
            // No frames run after quit; Program's loop stops once Quit is true.
            case "quit":
                Engine.Pause();
                Engine.Quit();
                Quit = true;
                return "Bye.";
            case "wait":
                // Rounds to whole frames, so "wait 0.12" runs Math.Round(2.4) = 2 frames;
                // RunUntilIdle below runs more after that.
                if (w.Length > 1 && float.TryParse(w[1], out float seconds)) RunFrames((int)Math.Round(seconds / Step));
                else reply = "wait needs the seconds.";
                break;
            case "pause":
                Engine.Pause();
                break;
            case "scene":
                if (w.Length > 1) Engine.Run(() => Commons.LoadScene(w[1]));
                break;
            case "tap":
                // Presses each place in turn; because ?? skips Press once reply holds an error,
                // the first bad place stops the taps that follow it.
                foreach (string p in w.Skip(1))
                    reply = reply ?? Press(p, p);
                break;
            case "drag":
                reply = w.Length < 3 ? "drag needs two places." : Press(w[1], w[2]);
                break;
            case "profile":
                reply = Profile(w);
                break;
            case "rank":
                // Passes the trimmed line so Rank can take a file path that contains spaces.
                reply = Rank(line.Trim(), w);
                break;
            default:
                // A word in Buttons clicks that path; anything else is reported as unknown and
                // still gets the view.
                reply = Buttons.ContainsKey(w[0]) ? Click(Buttons[w[0]]) : "Unknown command '" + w[0] + "'; type help.";
                break;
        }
        // Runs after every command except help and quit, so the reply's view shows the settled
        // result.
        RunUntilIdle();
        return (reply == null ? string.Empty : reply + Environment.NewLine) + View();
    }

    /// <summary>
    /// Clicks a button; one that is not shown, or a closed dialog's, ignores the click.
    /// </summary>
    string Click(string path)
    {
        // Walks the slash path one child name at a time from the canvas, ending at null if any
        // part is missing.
        Transform t = Canvas();
        foreach (string part in path.Split('/'))
            t = t == null ? null : t.Find(part);
        Button button = t == null ? null : t.GetComponent<Button>();
        // For "Dialog/Box/Close" the grandparent is the Dialog object with its DialogBox; for
        // table or settings buttons the grandparent is the canvas and gives null.
        DialogBox dialog = t == null ? null : t.parent.parent.GetComponent<DialogBox>();
        // A dialog box is built at scale zero, so its Close button counts as shown only when
        // DialogOpen sees the box scaled past 0.5.
        if (button == null || !button.IsActive() || (dialog != null && !DialogOpen(dialog)))
            return "That button is not shown.";
        Engine.Run(button.onClick.Invoke);
        return null;
    }

    /// <summary>
    /// The MessageManager node is built as a direct child of the canvas, so its parent is the
    /// canvas.
    /// </summary>
    static Transform Canvas()
    {
        GameObject messages = GameObject.FindGameObjectWithTag("MessageManager");
        return messages == null ? null : messages.transform.parent;
    }

    /// <summary>
    /// Depth-first listing of t and all its descendants, with t first.
    /// </summary>
    static IEnumerable<Transform> Tree(Transform t)
    {
        return new[] { t }.Concat(Enumerable.Range(0, t.childCount).SelectMany(i => Tree(t.GetChild(i))));
    }

    /// <summary>
    /// A press on the card at place from, moves, and a release at the card at place to, through
    /// MouseClick; the same place is a tap.
    /// </summary>
    string Press(string from, string to)
    {
        GameManager gm = Game;
        if (gm == null) return "There is no table here.";
        // Card numbers in the player's hand, in order; places in commands are 1-based indexes into
        // this list.
        List<int> hand = gm.players[0].CardInHand;
        if (!int.TryParse(from, out int a) || !int.TryParse(to, out int b) || a < 1 || b < 1 || a > hand.Count || b > hand.Count)
            return "Your hand has no card at " + (a >= 1 && a <= hand.Count ? to : from) + ".";
        // A card number c has its object at _cardList[c - 9]; press and release points are those
        // objects' world positions.
        Vector3 start = gm._cardList[hand[a - 1] - 9].transform.position, end = gm._cardList[hand[b - 1] - 9].transform.position;
        Input.mousePosition = start;
        Input.mouseHeld = true;
        // One frame with the button held at the start card registers the press before any move.
        RunFrames(1);
        // A drag moves in four frames to 25, 50, 75 and 100 percent of the way; a tap (a == b)
        // skips the loop.
        for (int i = 1; i <= 4 && a != b; i++)
        {
            Input.mousePosition = Vector3.Lerp(start, end, i / 4f);
            RunFrames(1);
        }
        Input.mouseHeld = false;
        // Releasing needs its own frame so the release happens at the final position.
        RunFrames(1);
        return null;
    }

    string Profile(string[] w)
    {
        UserInfoManager info = UnityEngine.Object.FindObjectOfType(typeof(UserInfoManager)) as UserInfoManager;
        if (info == null) return "There is no profile here.";
        if (w.Length > 2 && w[1] == "name")
        {
            // Words are joined by single spaces, so extra spaces typed inside a name are lost.
            info.txtName.text = string.Join(" ", w.Skip(2));
            // Calls the end-edit handler as finishing the input field would, after the text is
            // set.
            Engine.Run(info.UserName_EndEdit);
            return null;
        }
        if (w.Length > 2 && w[1] == "avatar")
        {
            // Avatar N is the Nth child of the avatar list; 0, or a number above the child count,
            // gives null.
            Transform item = int.TryParse(w[2], out int n) && n >= 1 && n <= info.goScrollAvatar.transform.childCount ? info.goScrollAvatar.transform.GetChild(n - 1) : null;
            if (item == null) return "There is no avatar " + w[2] + ".";
            Engine.Run(item.GetComponent<AvatarEntity>().btnSelect.onClick.Invoke);
            return null;
        }
        // Any other profile form returns the usage line.
        return w.Length > 1 && w[1] == "back" ? Click("UserInfo/Back") : "profile name TEXT, profile avatar N or profile back.";
    }

    string Rank(string line, string[] w)
    {
        RankManager rank = UnityEngine.Object.FindObjectOfType(typeof(RankManager)) as RankManager;
        if (rank == null) return "There is no leaderboard here.";
        // "rank tab 5" clicks a path that does not exist and gets "That button is not shown."
        if (w.Length > 2 && w[1] == "tab") return Click("Rank/Tabs/Tab" + w[2]);
        // Back counts only as the exact two words "rank back"; "rank back x" falls through and is
        // read as a file name.
        if (w.Length == 2 && w[1] == "back") return Click("Rank/Back");
        // The line is trimmed and starts with "rank", so dropping four characters leaves the path:
        // "rank  scores.json" gives "scores.json".
        string file = line.Substring(4).Trim();
        if (!File.Exists(file)) return "No file " + file + ".";
        // The file is read now, and only its text is handed to SetInfo.
        string payload = File.ReadAllText(file);
        Engine.Run(() => rank.SetInfo(payload));
        return null;
    }

    /// <summary>
    /// Runs frames until nothing is pending, then one more, so that Update shows a turn that
    /// has just begun.
    /// </summary>
    void RunUntilIdle()
    {
        for (int i = 0; i < FrameCap && Engine.Busy; i++)
            RunFrames(1);
        // The extra frame lets Update react to a turn that started on the last busy frame.
        RunFrames(1);
    }

    void RunFrames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.Frame(Step);
            GameObject messages = GameObject.FindGameObjectWithTag("MessageManager");
            if (messages == null) continue;
            // Scans every Text under the MessageManager after each frame, so a message that
            // appears for a single frame is still caught.
            foreach (Text text in Tree(messages.transform).Select(t => t.GetComponent<Text>()).Where(t => t != null))
            {
                // Empty texts are never logged, but the empty text is stored below, so the same
                // message shown again later is logged again.
                if (text.text.Length > 0 && (!floating.TryGetValue(text, out string seen) || seen != text.text))
                    events.Append(" \"" + text.text + "\"");
                floating[text] = text.text;
            }
        }
    }

    /// <summary>
    /// What the screen shows now, with the floating texts, sounds, vibrations and ads since the
    /// last view.
    /// </summary>
    public string View()
    {
        StringBuilder s = new StringBuilder();
        GameManager gm = Game;
        if (gm != null) TableView(s, gm);
        else if (UnityEngine.Object.FindObjectOfType(typeof(HomeManager)) is HomeManager home) HomeView(s, home);
        // Engine events are moved into the log and cleared, so each appears in one view only.
        foreach (string e in Engine.Happened) events.Append(" " + e);
        Engine.Happened.Clear();
        if (events.Length > 0) s.AppendLine("Since then:" + events);
        events.Clear();
        return s.ToString().TrimEnd();
    }

    static string Card(int n)
    {
        // Four numbers per value: 9 gives (12)/4 = 3 with suit index 9 % 4 = 1, so "3♠"; 60 gives
        // 15, which is "JQKA2"[4] = "2", with "♥".
        int value = (n + 3) / 4;
        return (value <= 10 ? value.ToString() : "JQKA2"[value - 11].ToString()) + "♥♠♣♦"[n % 4];
    }

    /// <summary>
    /// Lower-cases the object name of an active button, so Ready shows as "ready", matching the
    /// command that clicks it.
    /// </summary>
    static string Shown(GameObject go) { return go.activeSelf ? go.name.ToLower() : null; }

    void TableView(StringBuilder s, GameManager gm)
    {
        // N0 prints the stake with group separators and no decimals.
        s.AppendLine(string.Format("== Table: stake {0:N0}, {1}{2} ==", SettingData.GameCash, SettingData.CheckSolo ? "solo" : "four seats",
            SettingData.CheckDemLa ? ", count the cards" : string.Empty));
        // Cards held by any seat; every active card outside this set is drawn as on the table.
        HashSet<int> held = new HashSet<int>(gm.players.SelectMany(p => p.CardInHand));
        for (int i = 0; i < gm.players.Length; i++)
        {
            Player p = gm.players[i];
            // A finishing place comes before passed, which comes before turn; turn shows only once
            // the ready button is hidden.
            string state = p.ThuHang > 0 ? "place " + p.ThuHang : p.BoLuot ? "passed" : gm.curPlayerIndex == i && !gm._btnReady.activeSelf ? "<- turn" : string.Empty;
            // Your count comes from your hand; other seats show their count label, or "-" while it
            // is hidden or empty.
            string cards = i == 0 ? p.CardInHand.Count.ToString() : p.txtCardNumber.gameObject.activeSelf && p.txtCardNumber.text.Length > 0 ? p.txtCardNumber.text : "-";
            string name = (p.txtName.text + (i == 0 ? " (you)" : string.Empty)).Trim();
            s.Append(string.Format("Seat {0} {1}: cash {2}, stars {3}, cards {4}, timer {5:0.00} {6}", i, name,
                p.txtCash.text.Length > 0 ? p.txtCash.text : "-", p.txtStar.text, cards, p.progressTimer.fillAmount, state).TrimEnd());
            if (p.txtAffect.text.Length > 0 || p.txtCashAffect.text.Length > 0) s.Append(" | " + (p.txtAffect.text + " " + p.txtCashAffect.text).Trim());
            // An opponent's hand is listed once any of its card objects is active.
            if (i > 0 && p.CardInHand.Any(c => gm._cardList[c - 9].activeSelf)) s.Append(" | shows " + string.Join(" ", p.CardInHand.Select(Card)));
            s.AppendLine();
        }
        // Table cards are grouped by orderInLayer / 20, so orders 40 to 59 form group 2; groups
        // print in key order and cards within a group by their order.
        IEnumerable<IGrouping<int, Card>> table = gm._cardList.Select(c => c.GetComponent<Card>())
            .Where(c => c.gameObject.activeSelf && !held.Contains(c.cardNumber)).GroupBy(c => c.orderInLayer / 20).OrderBy(g => g.Key);
        s.AppendLine("Table: " + string.Join("  ", table.Select(g => "[" + string.Join(" ", g.OrderBy(c => c.orderInLayer).Select(c => Card(c.cardNumber))) + "]")));
        // Each card carries the 1-based place that tap and drag take; "*" marks a selected card.
        s.AppendLine("Hand: " + string.Join("  ", gm.players[0].CardInHand.Select((c, i) => (i + 1) + ":" + Card(c) + (gm._cardList[c - 9].GetComponent<Card>().wasSelected ? "*" : string.Empty))));
        // Leave and settings are listed every time, because Scenes never hides those two buttons.
        string[] buttons = { Shown(gm._btnReady), Shown(gm._btnDanhBai), Shown(gm._btnBoLuot), Shown(gm._btnBoChon), "leave", "settings" };
        s.AppendLine("Buttons: " + string.Join(" ", buttons.Where(b => b != null)));
        SettingsView(s, gm.goSetting.GetComponent<SettingManager>());
        DialogView(s, gm.dialogBox);
    }

    static void SettingsView(StringBuilder s, SettingManager setting)
    {
        // The panel counts as open when its x scale is above zero; a toggle reads on when its
        // child 1, the On node Scenes builds, is active.
        s.AppendLine(string.Format("Settings{0}: sound {1}, vibration {2}, skin {3}{4}", setting.transform.localScale.x > 0 ? " (open)" : string.Empty,
            setting.btnSound.transform.GetChild(1).gameObject.activeSelf ? "on" : "off", setting.btnVibrate.transform.GetChild(1).gameObject.activeSelf ? "on" : "off",
            setting.imgSkin.sprite == null ? "?" : setting.imgSkin.sprite.name.Split('/').Last(), SettingData.IsPause ? ", game paused" : string.Empty));
    }

    /// <summary>
    /// Scenes builds the box at scale zero; anything above half scale counts as open.
    /// </summary>
    static bool DialogOpen(DialogBox dialog) { return dialog.goDialogBox.transform.localScale.x > 0.5f; }

    static void DialogView(StringBuilder s, DialogBox dialog)
    {
        if (DialogOpen(dialog)) s.AppendLine("Dialog: " + dialog.txtTitle.text + ": " + dialog.txtContent.text + " [close]");
    }

    void HomeView(StringBuilder s, HomeManager home)
    {
        s.AppendLine("== Home ==");
        s.AppendLine(string.Format("User: {0}, cash {1}, stars {2}, avatar {3}", home.txtName.text, home.txtCash.text, home.txtStar.text, home.imgAvatar.sprite?.name));
        SettingManager setting = UnityEngine.Object.FindObjectOfType(typeof(SettingManager)) as SettingManager;
        SettingsView(s, setting);
        UserInfoManager info = UnityEngine.Object.FindObjectOfType(typeof(UserInfoManager)) as UserInfoManager;
        // Leaves the GameManager-free Home path; these lookups expect the profile, settings and
        // leaderboard objects that the Home scene builds.
        s.AppendLine(string.Format("Profile: name \"{0}\", avatar {1}, {2} avatars to choose", info.txtName.text, info.imgAvatar.sprite?.name, info.goScrollAvatar.transform.childCount));
        RankManager rank = UnityEngine.Object.FindObjectOfType(typeof(RankManager)) as RankManager;
        // The chosen tab is the first one whose Chosen child is active, giving 0 to 2 for the name
        // lookup below.
        int chosen = Array.FindIndex(rank.btnHeaderTabs, t => t.transform.Find("Chosen").gameObject.activeSelf);
        Transform tabs = rank.btnHeaderTabs[0].transform.parent;
        // "In front" is the name of the last child under the tab header.
        s.AppendLine(string.Format("Leaderboard: tab {0} chosen ({1}), in front: {2}, scroll {3}", chosen, new[] { "cash", "games won", "games played" }[chosen],
            tabs.GetChild(tabs.childCount - 1).gameObject.name, rank.goContentScroll.transform.parent.GetComponent<ScrollRect>().normalizedPosition));
        for (int i = 0; i < rank.goContentScroll.transform.childCount; i++)
        {
            RankEntity row = rank.goContentScroll.transform.GetChild(i).GetComponent<RankEntity>();
            // Rows with an empty name are skipped, so unfilled leaderboard slots print nothing.
            if (row.txtName.text.Length > 0) s.AppendLine("  " + row.txtRank.text + ". " + row.txtName.text + " " + row.txtValue.text);
        }
        if (rank.userRank.txtName.text.Length > 0) s.AppendLine("  You: rank " + rank.userRank.txtRank.text + ", " + rank.userRank.txtName.text + " " + rank.userRank.txtValue.text);
        foreach (DialogBox dialog in new[] { info.winCashDialog }) DialogView(s, dialog);
        // Reads the drag threshold from the current EventSystem, which Scenes gives a
        // PhysicalDragThreshold.
        s.AppendLine("Drag threshold: " + EventSystem.current.pixelDragThreshold + " px");
    }
}
