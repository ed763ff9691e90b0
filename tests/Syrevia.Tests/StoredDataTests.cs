/*
 * Checks values kept in the player prefs, each test starting on a fresh file from the Prefs base:
 * setting defaults and their survival across a restart, the star bands of exp, gold, and the daily
 * register limit. The random helpers and the ordering of card arrangements are tested in classes
 * that need no prefs.
 */
using System.Collections.Generic;
using Syrevia;
using Syrevia.TLMN;
using Xunit;

public class StoredDataTests : Prefs
{
    [Fact]
    public void SettingsStartOnAndAreKeptAcrossRuns()
    {
        // On a new install both toggles are on, the first profile change is still pending, there
        // is no game to continue and the skin is 1.
        Assert.True(SettingData.Vibrate);
        Assert.True(SettingData.Sound);
        Assert.True(SettingData.IsFirstChangeInfo);
        Assert.False(SettingData.IsContinue);
        Assert.Equal(1, SettingData.Skin);

        SettingData.Vibrate = false;
        SettingData.Sound = false;
        SettingData.Skin = 3;
        SettingData.UserCash = 1234.5f;
        SettingData.UserName = "Lan";
        // Restart writes the prefs file as quitting does and reads it back, so each value below
        // must come from the file.
        Restart();

        Assert.False(SettingData.Vibrate);
        Assert.False(SettingData.Sound);
        Assert.Equal(3, SettingData.Skin);
        Assert.Equal(1234.5f, SettingData.UserCash);
        Assert.Equal("Lan", SettingData.UserName);
    }

    /// <summary>
    /// The cases sit on the band edges: 599 and 600, 1799 and 1800, 8999 and 9000.
    /// </summary>
    [Theory]
    [InlineData(599, 0)]
    [InlineData(600, 1)]
    [InlineData(1799, 1)]
    [InlineData(1800, 2)]
    [InlineData(3600, 3)]
    [InlineData(8999, 4)]
    [InlineData(9000, 5)]
    public void StarsComeFromTheExpBand(int exp, int stars)
    {
        SettingData.UserExp = exp;
        Assert.Equal(stars, SettingData.UserStar);
    }

    [Fact]
    public void GoldReadsBackWhatWasSet()
    {
        GameUserData.setPlayerGold(1500f);
        // Gold is set as a float and reads back equal to the whole number 1500.
        Assert.Equal(1500, GameUserData.getPlayerGold());
    }

    [Fact]
    public void RegisteringStopsAtTheDailyLimit()
    {
        // With the default limit, two registrations in one day use it up, and raising the limit to
        // 3 allows another.
        Assert.True(GameUserData.IsRegisterActive());
        GameUserData.SetRegisterDate();
        Assert.True(GameUserData.IsRegisterActive());
        GameUserData.SetRegisterDate();
        Assert.False(GameUserData.IsRegisterActive());
        GameUserData.SetMaxRegisterAccountPerDay(3);
        Assert.True(GameUserData.IsRegisterActive());
    }
}

public class NewRandomTests
{
    [Fact]
    public void IntsStayInTheRangeWithBothEnds()
    {
        HashSet<int> seen = new HashSet<int>();
        // 2000 draws make it all but certain that each of 2, 3, 4 and 5 shows up, so four distinct
        // values prove both ends are included.
        for (int i = 0; i < 2000; i++)
        {
            int v = NewRandom.randomInt(2, 5);
            Assert.InRange(v, 2, 5);
            seen.Add(v);
        }
        Assert.Equal(4, seen.Count);
    }

    [Fact]
    public void PercentBandsPickTheBandAndRefuseOver100()
    {
        // These checks repeat because the draws are random, and 0 and 100 percent must give the
        // same answer every time.
        for (int i = 0; i < 200; i++)
        {
            Assert.False(NewRandom.randomPercent(0));
            Assert.True(NewRandom.randomPercent(100));
            // Bands {0, 100} always give index 1, bands summing to 0 give -2, and bands summing to
            // 101 give -1.
            Assert.Equal(1, NewRandom.randomPercent(new List<int> { 0, 100 }));
            Assert.Equal(-2, NewRandom.randomPercent(new List<int> { 0 }));
        }
        Assert.Equal(-1, NewRandom.randomPercent(new List<int> { 50, 51 }));
    }
}

public class CardSortTests
{
    /// <summary>
    /// Fills the loose list Le and adds one Suite per group to Bo.
    /// </summary>
    static CardSort Sort(List<int> le, params List<int>[] bo)
    {
        CardSort cs = new CardSort();
        cs.Le.AddRange(le);
        foreach (List<int> b in bo) cs.Bo.Add(new Suite(b));
        return cs;
    }

    [Fact]
    public void FewerLooseCardsRankHigherAndTwosAreNotLoose()
    {
        CardSort twoLoose = Sort(new List<int> { 9, 20 }, new List<int> { 13, 17, 21 });
        // Both oneLoose and twoLoose list two cards in Le, yet oneLoose ranks first, so 60 is not
        // counted as loose. pairKept, with its pair in a group, ranks between them.
        CardSort oneLoose = Sort(new List<int> { 9, 60 }, new List<int> { 13, 17, 21 });
        CardSort pairKept = Sort(new List<int> { 9 }, new List<int> { 13, 17, 21 }, new List<int> { 20, 24 });
        List<CardSort> all = new List<CardSort> { twoLoose, oneLoose, pairKept };

        // Sorting ascending and then reversing puts the highest-ranked arrangement first.
        all.Sort();
        all.Reverse();

        Assert.Same(oneLoose, all[0]);
        Assert.Same(twoLoose, all[2]);
    }
}
