/*
 * Plays the home screen through text commands given to Do and checks the text the screen reports.
 * The tests cover the user line after leaving a hand in progress, settings and the profile bonus
 * kept across a restart, and a leaderboard filled from a JSON file. Player names in that file are
 * Base64 of UTF-8 text, which Name produces, and one test gives a name that is not Base64.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Syrevia;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HomeTests : Table
{
    /// <summary>
    /// Name("P1") gives the Base64 of the UTF-8 bytes of "P1"; the leaderboard shows the decoded
    /// text.
    /// </summary>
    static string Name(string name) { return Convert.ToBase64String(Encoding.UTF8.GetBytes(name)); }

    /// <summary>
    /// Builds a JSON array of count rows named P1 to Pcount, with the given field set to 100 minus
    /// the row number. For example, Rows("cash", 3) gives P1 99, P2 98 and P3 97.
    /// </summary>
    static string Rows(string value, int count)
    {
        return "[" + string.Join(",", Enumerable.Range(1, count).Select(i => "{\"name\":\"" + Name("P" + i) + "\",\"" + value + "\":" + (100 - i) + "}")) + "]";
    }

    /// <summary>
    /// Writes a temporary file with 12 cash rows, the given won rows, 3 played rows and the
    /// player's own figures with a rank for each board. It returns the file's path for the rank
    /// command.
    /// </summary>
    string Payload(string topWon)
    {
        string file = Path.Combine(Path.GetTempPath(), "rank-" + Guid.NewGuid() + ".json");
        File.WriteAllText(file, "{\"topRich\":" + Rows("cash", 12) + ",\"topWon\":" + topWon + ",\"topPlayed\":" + Rows("playedGames", 3)
            + ",\"self\":{\"name\":\"" + Name("Lan") + "\",\"cash\":5000,\"wonGames\":2,\"playedGames\":7,\"rank\":{\"rich\":12,\"won\":30,\"played\":41}}}");
        return file;
    }

    [Fact]
    public void LeavingTheTableSavesTheHandAndShowsTheUserAtHome()
    {
        SettingData.UserName = "Lan";
        SettingData.UserCash = 5000f;
        SettingData.UserExp = 700;
        // The first hand, 9 and 20, is the one the assertions find saved under CardInHand as
        // strings.
        Resume(0, new[] { new[] { 9, 20 }, new[] { 10 }, new[] { 11 }, new[] { 12 } }, new int[0][]);
        Do("leave");

        // Exp 700 lies in the 600 to 1799 band, hence 1 star, and cash is printed with a thousands
        // separator.
        Assert.Contains("User: Lan, cash 5,000, stars 1, avatar Sprites/Avatar/avatar0", screen);
        Assert.Contains("\"CardInHand\":[\"9\",\"20\"]", SettingData.SaveGame);
        Assert.Contains("Drag threshold: 18 px", screen);
    }

    [Fact]
    public void SettingsChangedAtHomeStaySoInTheGameAndTheNextRun()
    {
        Start("--scene", "Home");
        Do("settings sound");
        Do("settings vibrate");
        // Skins wrap around: down from 1 gives 3 here, and up from 3 gives 1 after the restart.
        Do("settings skin-");
        Do("scene Game");
        Assert.Contains("Settings: sound off, vibration off, skin 3", screen);
        Restart();

        Start("--scene", "Home");
        Assert.Contains("Settings: sound off, vibration off, skin 3", screen);
        Do("settings skin+");
        Assert.Contains("skin 1", screen);
    }

    [Fact]
    public void TheProfileBonusNeedsNameAndAvatarAndComesOnce()
    {
        Start("--scene", "Home");
        Do("profile name Lan");
        // A name without an avatar grants nothing. Once the avatar is set, leaving shows the bonus
        // dialog and adds 100,000, and a second leave adds nothing more.
        Do("profile back");
        Assert.Equal(0f, SettingData.UserCash);
        Do("profile avatar 3");
        Assert.Contains("Dialog: THƯỞNG TẠO THÔNG TIN CÁ NHÂN", Do("profile back"));
        Assert.Contains("User: Lan, cash 100,000, stars 0, avatar Sprites/Avatar/Human/3", screen);
        Do("close");
        Do("profile back");
        Assert.Equal(100000f, SettingData.UserCash);
        Restart();

        Start("--scene", "Home");
        Assert.Contains("Profile: name \"Lan\", avatar Sprites/Avatar/Human/3, 8 avatars to choose", screen);
    }

    [Fact]
    public void LeavingTheLeaderboardGrantsTheBonusForANameAlone()
    {
        Start("--scene", "Home");
        Do("profile name Lan");
        // Leaving the leaderboard grants the bonus with only a name set, and the later profile
        // exit with an avatar does not pay it again.
        Do("rank back");
        Assert.Equal(100000f, SettingData.UserCash);
        Do("profile avatar 2");
        Do("profile back");
        Assert.Equal(100000f, SettingData.UserCash);
    }

    [Fact]
    public void LeaderboardTabsShowTenRowsClearTheRestAndTheOwnRank()
    {
        Start("--scene", "Home");
        // 12 cash rows arrive but only ten are shown, so P11 never appears. The own line uses the
        // rich rank 12 and the cash 5,000.
        Do("rank " + Payload(Rows("wonGames", 4)));
        Assert.Contains("  10. P10 90", screen);
        Assert.DoesNotContain("P11", screen);
        Assert.Contains("You: rank 12, Lan 5,000", screen);

        ScrollRect scroll = UnityEngine.Object.FindObjectOfType(typeof(ScrollRect)) as ScrollRect;
        // Scrolling to the bottom first shows that changing tab resets the scroll to the top, (0,
        // 1).
        scroll.normalizedPosition = new Vector2(0, 0);
        Do("rank tab 2");
        Assert.Contains("Leaderboard: tab 2 chosen (games played), in front: Tab2, scroll (0, 1)", screen);
        Assert.Contains("  3. P3 97", screen);
        // The played board has 3 rows, so the fourth row onward is cleared rather than left over
        // from the cash board.
        Assert.DoesNotContain("  4.", screen);
        Assert.Contains("You: rank 41, Lan 7", screen);
        Do("rank tab 0");
        Assert.Contains("Leaderboard: tab 0 chosen (cash), in front: Tab0", screen);
    }

    [Fact]
    public void ANameThatIsNotBase64StopsTheRowsThere()
    {
        Start("--scene", "Home");
        // The second won row's name is not Base64. Row 1 shows the first name, but row 2 and the
        // own line still hold the cash board's values, so filling stopped at the bad name and the
        // third row never shows.
        Do("rank " + Payload("[{\"name\":\"" + Name("Minh") + "\",\"wonGames\":9},{\"name\":\"not base64!\",\"wonGames\":8},{\"name\":\"" + Name("Vy") + "\",\"wonGames\":7}]"));
        Do("rank tab 1");

        Assert.Contains("  1. Minh 9", screen);
        Assert.Contains("  2. P2 98", screen);
        Assert.DoesNotContain("Vy", screen);
        Assert.Contains("You: rank 12, Lan 5,000", screen);
    }
}
