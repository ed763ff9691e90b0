/*
 * Each test drives the game only through the Table helpers: Start or Resume opens a table, Do
 * sends text commands, and the asserts read the returned screen text, the seats and the values
 * kept in SettingData. Resume saves a hand and continues it, so most tests begin mid-hand with a
 * few known cards. The tests cover dealing and settling a full hand, which throws are legal, chops
 * and their payments, placing and paying, the solo and count-the-cards modes, the turn timer,
 * selecting and reordering cards, the settings pause, and saving and restoring a hand.
 */
using System.Collections.Generic;
using System.Linq;
using Syrevia;
using Syrevia.TLMN;
using UnityEngine;
using Xunit;

// Card numbers: 9-12 are the 3s (♠ ♣ ♦ ♥), 13-16 the 4s, ... 53-56 the aces, 57-60 the 2s.
public class TableTests : Table
{
    /// <summary>
    /// Three bots, each holding one 3 (10 = 3♣, 11 = 3♦, 12 = 3♥).
    /// </summary>
    static readonly int[][] LowBots = { new[] { 10 }, new[] { 11 }, new[] { 12 } };

    /// <summary>
    /// The user's hand comes first because Resume treats hands[0] as the user's seat.
    /// </summary>
    static int[][] Hands(int[] user, params int[][] bots) { return new[] { user }.Concat(bots).ToArray(); }

    [Fact]
    public void AHandIsDealtPlayedToTheEndSettledAndTheWinnerLeadsTheNext()
    {
        SettingData.UserCash = 100000f;
        Start("--stake", "100");
        Do("ready");
        Assert.Equal(13, Seat(0).CardInHand.Count);
        string seen = string.Empty;
        // The loop is capped at 80 waits of 16 seconds, so a hand that never ends fails the test
        // instead of hanging it.
        for (int i = 0; i < 80 && !gm._btnReady.activeSelf; i++)
            seen += Do("wait 16");

        Assert.True(gm._btnReady.activeSelf);
        Assert.Equal(1, SettingData.GamesPlayed);
        Assert.All(gm.players, p => Assert.InRange(p.ThuHang, 1, 4));
        Assert.Contains(gm.players, p => p.ThuHang == 1);
        // The user's experience depends on place: 6, 3, 1 and 0 for places 1 to 4, looked up at
        // ThuHang - 1.
        Assert.Equal(new[] { 6, 3, 1, 0 }[Seat(0).ThuHang - 1], SettingData.UserExp);
        Assert.Equal(SettingData.UserCash, (float)Seat(0).UserCash);
        Assert.NotEqual(100000f, SettingData.UserCash);
        Assert.Contains("ad shown", seen);
        Assert.Equal(gm.players.ToList().FindIndex(p => p.ThuHang == 1), gm.curPlayerIndex);
    }

    [Fact]
    public void ThrowsAreRefusedOrTakenWhenLeadingAndFollowing()
    {
        // User holds 3♠ 4♣ 5♠ 8♣. Tapping 1 and 3 selects 3♠ 5♠, which is refused. Tapping 1 2 3
        // selects the run 3♠ 4♣ 5♠, which is taken and leaves 30.
        Resume(0, Hands(new[] { 9, 14, 17, 30 }, LowBots), new int[0][]);
        Do("tap 1 3");
        Assert.Contains("Dialog: THÔNG BÁO: Lá bài bạn chọn không hợp lệ", Do("play"));
        Do("close");
        Do("clear");
        Do("tap 1 2 3");
        Do("play");
        Assert.Equal(new List<int> { 30 }, Seat(0).CardInHand);

        // Seat 1 leads with its only card, 29 (8♠). The lower 3♠ and the pair 9♠ 9♣ are both
        // refused. 30 (8♣) has the same rank with a higher suit, so it is accepted.
        Resume(1, Hands(new[] { 9, 30, 33, 34 }, new[] { 29 }, new[] { 11 }, new[] { 12 }), new int[0][]);
        foreach (string lower in new[] { "tap 1", "tap 3 4" })
        {
            Do(lower);
            Assert.Contains("Lá bài bạn chọn không hợp lệ", Do("play"));
            Do("clear");
        }
        Do("tap 2");
        Do("play");
        Assert.Equal(new List<int> { 9, 33, 34 }, Seat(0).CardInHand);
        Assert.Contains("Buttons: play leave settings", screen);
    }

    [Theory]
    [InlineData(new[] { 59 }, new[] { 13, 14, 17, 18, 21, 22 }, "chặt 2 đỏ", 200)]
    [InlineData(new[] { 57 }, new[] { 25, 26, 27, 28 }, "chặt 2 đen", 100)]
    [InlineData(new[] { 57, 58 }, new[] { 25, 26, 27, 28 }, "chặt đôi 2 đen", 200)]
    [InlineData(new[] { 59, 60 }, new[] { 13, 14, 17, 18, 21, 22, 25, 26 }, "chặt đôi 2 đỏ", 400)]
    [InlineData(new[] { 57, 60 }, new[] { 25, 26, 27, 28 }, "chặt đôi 2", 300)]
    [InlineData(new[] { 29, 30, 33, 34, 37, 38 }, new[] { 13, 14, 15, 16 }, "chặt 3 đôi thông", 200)]
    [InlineData(new[] { 13, 14, 17, 18, 21, 22 }, new[] { 29, 30, 33, 34, 37, 38, 41, 42 }, "chặt 3 đôi thông", 200)]
    [InlineData(new[] { 29, 30, 31, 32 }, new[] { 41, 42, 43, 44 }, "chặt tứ quý", 300)]
    [InlineData(new[] { 41, 42, 43, 44 }, new[] { 13, 14, 17, 18, 21, 22, 25, 26 }, "chặt tứ quý", 300)]
    [InlineData(new[] { 13, 14, 17, 18, 21, 22, 25, 26 }, new[] { 29, 30, 33, 34, 37, 38, 41, 42 }, "chặt 4 đôi thông", 400)]
    public void EachChopIsPaidWhenTheRoundClears(int[] target, int[] chop, string text, int cash)
    {
        SettingData.UserCash = 10000f;
        // The user holds the chop plus 56 (A♥) so the hand does not end. Seat 1's throw of the
        // target is the one on the table.
        Resume(0, Hands(chop.Append(56).ToArray(), LowBots), new[] { new[] { 1 }.Concat(target).ToArray() }, "--stake", "100");
        // The chop cards come first in the hand, so tapping positions 1 to chop.Length selects
        // exactly them.
        Do("tap " + string.Join(" ", Enumerable.Range(1, chop.Length)));
        string seen = Do("play");

        Assert.Contains("\"" + text + "\"", seen);
        Assert.Equal(new List<int> { 56 }, Seat(0).CardInHand);
        Assert.Equal(10000 + cash, Seat(0).UserCash);
        Assert.Equal(10000f + cash, SettingData.UserCash);
        // Seat 1 is the one that pays. With N0, 400 is shown as "-400" and 1000 as "-1,000".
        Assert.Equal("-" + cash.ToString("N0"), Seat(1).txtCashAffect.text);
    }

    [Fact]
    public void AChopThatEndsTheHandIsPaidInItAndNotInTheNext()
    {
        SettingData.UserCash = 10000f;
        // In solo mode the user's four 10s (37–40) chop seat 1's 2♥ (60) and empty the hand. The
        // chop's 200 is paid together with the 600 for the hand.
        Resume(0, Hands(new[] { 37, 38, 39, 40 }, new[] { 25, 26 }), new[] { new[] { 1, 60 } }, "--stake", "100", "--solo");
        Do("tap 1 2 3 4");
        Assert.Contains("\"chặt 2 đỏ\"", Do("play"));
        Assert.Equal(10000f + 600 + 200, SettingData.UserCash);
        Assert.Equal(10000 + 600 + 200, Seat(0).UserCash);

        Do("ready");
        // Cash is read after the new deal. The next play and the possible pass must leave it
        // unchanged, so the earlier chop is not paid twice.
        float dealt = SettingData.UserCash;
        Do("tap 1");
        Do("play");
        if (screen.Contains("Buttons: play pass")) Do("pass");
        Assert.Equal(dealt, SettingData.UserCash);
    }

    [Fact]
    public void AChopOnAChopDoublesTheWholeAmount()
    {
        SettingData.UserCash = 10000f;
        // Seat 1 has thrown 2♦. The user chops with three pairs (4s, 5s, 6s). Seat 2 holds four
        // 10s and chops over that chop.
        Resume(0, Hands(new[] { 13, 14, 17, 18, 21, 22, 56 }, new[] { 10 }, new[] { 9, 37, 38, 39, 40 }, new[] { 11 }),
            new[] { new[] { 1, 59 } }, "--stake", "100");
        Do("tap 1 2 3 4 5 6");
        Assert.Contains("\"chặt đè 3 đôi thông\"", Do("play"));
        // Passing lets the chop over the chop stand. The user then pays seat 2 the asserted 800 at
        // a stake of 100.
        Do("pass");

        Assert.Equal(10000 - 800, Seat(0).UserCash);
        Assert.Equal("+800", Seat(2).txtCashAffect.text);
        // No leftover message objects may remain under the MessageManager object.
        Assert.Equal(0, GameObject.FindGameObjectWithTag("MessageManager").transform.childCount);
    }

    [Fact]
    public void PlacesAreSettledWithTheStakeAndTheLastPlacePays()
    {
        SettingData.UserCash = 10000f;
        // The user's pair of aces ends the hand at once. Seat 1, still holding 3♠ and 2♦, is
        // placed last, behind the single-card seats 2 and 3.
        Resume(0, Hands(new[] { 55, 56 }, new[] { 9, 59 }, new[] { 13 }, new[] { 17 }), new int[0][], "--stake", "100");
        Do("tap 1 2");
        Do("play");
        Assert.Equal(new[] { 1, 4, 2, 3 }, gm.players.Select(p => p.ThuHang));
        Assert.Equal(10600f, SettingData.UserCash);
        Assert.Equal(6, SettingData.UserExp);
        Assert.Equal(1, SettingData.GamesWin);

        SettingData.UserCash = 1400f;
        // The user starts with 1400, keeps 3♠ and 2♦ while the three bots each go out with one 8,
        // and pays 500. At 900 the game is closed and the Home screen is shown.
        Resume(1, Hands(new[] { 9, 59 }, new[] { 30 }, new[] { 31 }, new[] { 32 }), new int[0][], "--stake", "100");
        Do("wait 1");
        Assert.Equal(900f, SettingData.UserCash);
        Assert.Null(host.Game);
        Assert.Contains("== Home ==", screen);
    }

    [Fact]
    public void CountTheCardsPaysForTheCardsTheOthersHold()
    {
        SettingData.UserCash = 10000f;
        // In --demla mode the user goes out with a single 3♠ while the others hold 13, 5 and 2
        // cards. The win pays 38 times the stake of 100.
        Resume(0, Hands(new[] { 9 }, new[] { 10, 11, 12, 13, 14, 15, 16, 17, 18, 19, 20, 57, 60 }, new[] { 21, 22, 23, 24, 58 }, new[] { 25, 26 }),
            new int[0][], "--stake", "100", "--demla");
        Do("tap 1");
        string seen = Do("play");

        Assert.Equal(10000f + (29 + 7 + 2) * 100, SettingData.UserCash);
        Assert.Equal(1, SettingData.GamesWin);
        Assert.Contains("sound winer", seen);
    }

    [Fact]
    public void SoloSeatsTheFacingPlayerAndPlacesTwo()
    {
        SettingData.UserCash = 10000f;
        // Solo seats the second player at AllPlayers[2] and hides the side seats. Seat 1 goes out
        // with 3♠. The user, left holding 5♥ and 2♦, loses 100 and 200.
        Resume(1, Hands(new[] { 20, 59 }, new[] { 9 }), new int[0][], "--stake", "100", "--solo");

        Assert.Same(gm.AllPlayers[2], Seat(1));
        Assert.False(gm.AllPlayers[1].gameObject.activeSelf);
        Assert.False(gm.AllPlayers[3].gameObject.activeSelf);
        Assert.Equal(1, Seat(1).ThuHang);
        Assert.Equal(2, Seat(0).ThuHang);
        Assert.Equal(10000f - 100 - 200, SettingData.UserCash);
    }

    [Fact]
    public void WhenTheTimeRunsOutTheLowestCardIsLedOrTheUserPasses()
    {
        // The timer starts at 15 seconds. Nothing happens after 14 seconds, but after 16 the
        // lowest card, 20 (5♥), is led for the user.
        Resume(0, Hands(new[] { 20, 24 }, LowBots), new int[0][]);
        Do("wait 14");
        Assert.Equal(2, Seat(0).CardInHand.Count);
        Do("wait 2");
        Assert.Equal(new List<int> { 24 }, Seat(0).CardInHand);

        // Seat 3 has thrown 3♥. When the user's time runs out on a follow, the user passes and
        // keeps both cards, and seat 3 ends up first.
        Resume(0, Hands(new[] { 20, 24 }, new[] { 10 }, new[] { 11 }, new[] { 13 }), new[] { new[] { 3, 12 } });
        Do("wait 16");
        Assert.Equal(new List<int> { 20, 24 }, Seat(0).CardInHand);
        Assert.Equal(1, Seat(3).ThuHang);
    }

    [Fact]
    public void TapSelectsDragReordersAndFollowingPreselects()
    {
        // The user holds 3♠ 5♥ 8♣ J♠ K♣ (9, 20, 30, 40, 50). A selected card is marked with * and
        // brings up the clear button. Tapping it again removes the mark.
        Resume(0, Hands(new[] { 9, 20, 30, 40, 50 }, LowBots), new int[0][]);
        Do("tap 2");
        Assert.Contains("2:5♥*", screen);
        Assert.Contains("clear", screen);
        Do("tap 2");
        Assert.DoesNotContain("*", screen.Split('\n').First(l => l.StartsWith("Hand")));
        // Dragging position 1 to position 4 moves 9 behind 40 and shifts the cards between it
        // left.
        Do("drag 1 4");
        Assert.Equal(new List<int> { 20, 30, 40, 9, 50 }, Seat(0).CardInHand);

        // Seat 1 leads its pair of 6s. The user's pair of 8s (29, 30) is preselected as the
        // answer.
        Resume(1, Hands(new[] { 9, 29, 30, 33 }, new[] { 21, 22 }, new[] { 11 }, new[] { 12 }), new int[0][]);
        Assert.Contains("Hand: 1:3♠  2:8♠*  3:8♣*  4:9♠", screen);
    }

    [Fact]
    public void SettingsPauseTheTableUntilBack()
    {
        // While settings are open, neither 20 seconds of waiting nor a play removes a card. Only
        // after back does 20 leave the hand.
        Resume(0, Hands(new[] { 20, 24 }, LowBots), new int[0][]);
        Do("settings");
        Do("wait 20");
        Do("tap 1");
        Do("play");
        Assert.Equal(2, Seat(0).CardInHand.Count);
        Assert.True(SettingData.IsPause);
        Do("back");
        Assert.False(SettingData.IsPause);
        Assert.Equal(new List<int> { 24 }, Seat(0).CardInHand);
    }

    [Fact]
    public void PausingMidHandSavesItAndContinueRestoresIt()
    {
        Resume(0, Hands(new[] { 9, 20, 24 }, new[] { 10, 60 }, new[] { 11, 30 }, new[] { 12, 31 }), new int[0][]);
        Do("tap 1");
        Do("play");
        // The hands, the Table line and the turn are copied before pausing, so they can be
        // compared after the restart.
        List<List<int>> hands = gm.players.Select(p => new List<int>(p.CardInHand)).ToList();
        string table = screen.Split('\n').First(l => l.StartsWith("Table"));
        int turn = gm.curPlayerIndex;
        Do("pause");
        Restart();

        Start("--continue");
        Assert.Equal(hands, gm.players.Select(p => p.CardInHand));
        Assert.Equal(table, screen.Split('\n').First(l => l.StartsWith("Table")));
        Assert.Equal(turn, gm.curPlayerIndex);
    }

    [Fact]
    public void QuittingAfterAFinishedHandLeavesNoHandToContinue()
    {
        // Playing the only card, 56, ends the hand before quitting. Continue then shows the ready
        // button and an empty hand, not the finished one.
        Resume(0, Hands(new[] { 56 }, LowBots), new int[0][]);
        Do("tap 1");
        Do("play");
        Do("quit");
        Restart();

        Start("--continue");
        Assert.True(gm._btnReady.activeSelf);
        Assert.Empty(Seat(0).CardInHand);
    }

    [Fact]
    public void AnInstantWinAtTheDealEndsTheHandAndPlacesTheOthersLast()
    {
        SettingData.UserCash = 10000f;
        Start("--stake", "100");
        // Redeals up to 1000 times until a seat is placed first while still holding all 13 cards,
        // which is a win at the deal. The Game scene is reloaded before each ready.
        for (int i = 0; i < 1000 && !gm.players.Any(p => p.ThuHang == 1 && p.CardInHand.Count == 13); i++)
        {
            Engine.LoadScene("Game");
            Do("ready");
        }
        Player winner = gm.players.First(p => p.ThuHang == 1);

        Assert.All(gm.players.Where(p => p != winner), p => Assert.Equal(4, p.ThuHang));
        Assert.True(gm._btnReady.activeSelf);
        // At a stake of 100 the user gains 600 for such a win, or pays 300 when another seat wins.
        Assert.Equal(10000f + (winner == Seat(0) ? 600 : -300), SettingData.UserCash);
    }
}
