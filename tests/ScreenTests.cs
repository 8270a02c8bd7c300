/*
 * Drives the Start, Setting and End screens through TestGame's commands and checks both the
 * visible text and the stored PlayerPrefs. Each test starts with Fresh, optionally given a locale
 * that picks the language, and then Launch. Records meant to look like earlier play are written
 * with PlayerPrefs and then read by a launch or relaunch. Side effects such as sounds, ads,
 * leaderboard posts and opened links arrive as Host reports. Host.TakeReports drains them, so each
 * check sees only what happened since the last take. The helpers seed Random, enter mode 2, and
 * lose it on a prepared board, where each loss counts towards the rating panel.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static TestGame;

/// <summary>
/// The Start, Setting and End screens, and the public calls nothing on screen makes.
/// </summary>
public class ScreenTests
{
    [Theory]
    [InlineData("en_US.UTF-8", "Plus One", "Play", "GameTitleEN")]
    [InlineData("zh_CN.UTF-8", "加一", "开始", "GameTitleCH")]
    public void Start_FirstLaunch_ZeroStatsThreePropsEachInTheLocaleLanguage(string locale, string mode, string play, string title)
    {
        Fresh(locale);
        Launch();

        Assert.Equal(mode, Text("GameModeName"));
        Assert.Equal(play, Text("PlayLanguage"));
        Assert.True(IsShown(title));
        // A first launch shows zeros for all three records and grants three of each prop.
        Assert.Equal(new[] { "0", "0", "0" }, new[] { Text("BestScoreTxt"), Text("MaxNumbertxt"), Text("PlayCountTxt") });
        Assert.Equal(3, PlayerPrefs.GetInt("TotalPut"));
        Assert.Equal(3, PlayerPrefs.GetInt("TotalFreash"));
    }

    [Fact]
    public void Start_ArrowsStepThroughModesAndStopAtTheEnds()
    {
        // SetStats(2, 40, 16, 3) writes Model2BestScore 40, Model2MaxNum 16 and Model2PlayCount 3.
        Fresh();
        // Records as earlier games would have left them.
        SetStats(2, 40, 16, 3);
        SetStats(3, 96, 24, 5);
        Launch();
        // The Start screen opens on mode 1, so the left arrow is disabled. Two right steps reach
        // mode 3, where the right arrow is disabled instead.
        Assert.False(Shown("leftBtn").GetComponent<Button>().interactable);

        Do("click rightBtn");
        Assert.Equal("Match Two", Text("GameModeName"));
        Do("click rightBtn");
        Assert.Equal("Add Three", Text("GameModeName"));
        // The records shown follow the mode that is on screen.
        Assert.Equal(new[] { "96", "24", "5" }, new[] { Text("BestScoreTxt"), Text("MaxNumbertxt"), Text("PlayCountTxt") });
        Assert.False(Shown("rightBtn").GetComponent<Button>().interactable);

        Do("click leftBtn");
        Assert.Equal("Match Two", Text("GameModeName"));
        Assert.Equal(new[] { "40", "16", "3" }, new[] { Text("BestScoreTxt"), Text("MaxNumbertxt"), Text("PlayCountTxt") });
        Assert.True(Shown("rightBtn").GetComponent<Button>().interactable);
    }

    [Theory]
    [InlineData("en_US.UTF-8", "Match Two")]
    [InlineData("zh_CN.UTF-8", "配二")]
    public void Play_OpensShownMode_NewGameCountsAndSavedGameResumes(string locale, string mode2)
    {
        Fresh(locale);
        // Seeding before launch makes the deal repeat on every run.
        UnityEngine.Random.InitState(3);
        Launch();
        Do("click rightBtn");
        Do("click Play");
        Assert.Equal("Model2", Scene);
        Assert.Equal(1, PlayerPrefs.GetInt("Model2PlayCount"));
        // The help sprite's suffix follows the locale. The ?. turns a missing sprite into a failed
        // comparison rather than an exception.
        Assert.Equal(locale.StartsWith("en") ? "jc2_2En" : "jc2_2Ch", Shown("Teach2").GetComponent<Image>().sprite?.name);

        Do("click CloseHelpBtn");
        // 8 onto 8 makes 16 and scores it.
        SetTile(0, 0, 8);
        SetTile(0, 1, 8);
        Do("drag 0 0 0 1");
        // This board and score, captured after the merge, must come back unchanged when the game
        // resumes. The play count staying at 1 shows that resuming does not count as a new play.
        string[] board = Board();
        Assert.Equal("16", Text("scoreTxt"));

        Do("click ReturnStartBtn");
        Assert.Equal(mode2, Text("GameModeName"));
        Do("click Play");
        Assert.Equal("Model2", Scene);
        Assert.Equal(board, Board());
        Assert.Equal("16", Text("scoreTxt"));
        Assert.Equal(1, PlayerPrefs.GetInt("Model2PlayCount"));
    }

    [Fact]
    public void Rank_SignsInAndShowsTheReportedBestScores()
    {
        Fresh();
        Launch();
        Assert.Contains("leaderboard: signed in", Host.TakeReports());
        // Bests as earlier games leave them; the next launch reports them.
        PlayerPrefs.SetInt("Model1BestScore", 120);
        PlayerPrefs.SetInt("Model3BestScore", 45);
        Relaunch();
        // Draining here drops the launch's reports, so the check below sees only the reports from
        // the rank click.
        Host.TakeReports();

        Do("click rankBtn");
        // The rank click posts all three modes in order 1, 2, 3. Mode 2 has no stored best, so it
        // posts 0.
        Assert.Equal(new[]
        {
            "leaderboard: YOUR_LEADERBOARD_ID_MODEL1: 120",
            "leaderboard: YOUR_LEADERBOARD_ID_MODEL2: 0",
            "leaderboard: YOUR_LEADERBOARD_ID_MODEL3: 45",
        }, Host.TakeReports().Where(r => r.StartsWith("leaderboard:")));
    }

    [Fact]
    public void Setting_SoundOffIsKept_RemoveAdsFailsUnpaidAndHidesButtonsWhenPaid()
    {
        Fresh();
        Launch();
        Do("click Setting");
        Do("click Sound");
        Do("click ReturnHome");
        // Draining here isolates the arrow click, which must make no click sound while sound is
        // off.
        Host.TakeReports();
        Do("click rightBtn");
        Assert.DoesNotContain("sound: click", Host.TakeReports());
        // Sound off is stored as 1; the sound-on test below stores 2.
        Assert.Equal(1, PlayerPrefs.GetInt("Sound"));

        Do("click Setting");
        Assert.Equal("soundoff", Shown("Sound").GetComponent<Image>().sprite.name);
        Do("click ADmove");
        Assert.Equal("Fail!", Text("popUp"));
        // The store does not pay by default, so AdRemoved stays 0.
        Assert.Equal(0, PlayerPrefs.GetInt("AdRemoved"));

        Do("click ClosePopUpBtn");
        // Once the store pays, the purchase succeeds. Re-entering Setting then hides both ADmove
        // and Restore.
        UnityEngine.Purchasing.StandInStore.Pays = true;
        Do("click ADmove");
        Assert.Equal("Success!", Text("popUp"));
        Do("click ReturnHome");
        Do("click Setting");
        Assert.False(IsShown("ADmove"));
        Assert.False(IsShown("Restore"));
        Assert.Equal(1, PlayerPrefs.GetInt("AdRemoved"));
    }

    [Fact]
    public void End_AgainReplays_HomeShowsTheMode_RatingPanelAfterSixRestarts()
    {
        Fresh();
        Launch();
        PlayMode2();
        LoseSixTimes();
        Do("click LaterBtn");
        Assert.False(IsShown("CommentPanel"));
        // Later closes the panel and resets Count to 0, so the next round needs six more plays
        // before the panel shows again.
        Assert.Equal(0, PlayerPrefs.GetInt("Count"));

        Do("click HomeBtn");
        Assert.Equal("Match Two", Text("GameModeName"));
        // One Play plus five Again presses make 6 plays.
        Assert.Equal("6", Text("PlayCountTxt"));
        Do("click Play");
        LoseSixTimes();
        Host.TakeReports();
        Do("click RateBtn");
        Assert.Contains("open: " + Rate.STORE_URL, Host.TakeReports());
        // Rating raises both prop totals from 3 to 5.
        Assert.Equal(5, PlayerPrefs.GetInt("TotalPut"));
        Assert.Equal(5, PlayerPrefs.GetInt("TotalFreash"));
        // Once rated, never again.
        Do("click NewModelBtn");
        // Both totals are 5, within the limit of seven, so the panel stays hidden here because of
        // the rating itself.
        LoseMode2();
        Assert.False(IsShown("CommentPanel"));
    }

    [Fact]
    public void PublicCalls_BannerAfterFiveSeconds_BuildDate_LoadNextSceneBehindLoading()
    {
        Fresh();
        Launch();
        AdsManager ads = AdsManager.instance;
        ads.StartBannerTime();
        ads.BannerActiveCheck(BannerAlign.BOTTOM_Y_0);
        // The first check comes before five seconds have passed, so no banner is shown.
        Assert.DoesNotContain("ad: banner defaultBanner shown", Host.TakeReports());
        // The wait is in real time: the start is moved 6 s back rather than slept through.
        FieldInfo start = typeof(AdsManager).GetField("bannerStartTime", BindingFlags.NonPublic | BindingFlags.Instance);
        start.SetValue(ads, DateTime.Now.AddSeconds(-6));
        ads.BannerActiveCheck(BannerAlign.BOTTOM_Y_0);
        Assert.Contains("ad: banner defaultBanner shown", Host.TakeReports());
        // A second check on a banner that is already shown reports nothing.
        ads.BannerActiveCheck(BannerAlign.BOTTOM_Y_0);
        Assert.Empty(Host.TakeReports());
        ads.RemoveADBanner();
        Assert.Contains("ad: banner defaultBanner removed", Host.TakeReports());

        // The date the game's assembly was compiled, in the compiler's local time (its zone may
        // differ from this one by up to 14 hours).
        BuildDate.instance.OnShow();
        DateTime built = DateTime.Parse(Text("BuildDate"));
        DateTime compiled = System.IO.File.GetLastWriteTime(typeof(BuildDate).Assembly.Location);
        // The limit of 15 hours covers the 14-hour zone gap plus an hour of slack.
        Assert.True(Math.Abs((built - compiled).TotalHours) < 15, built + " vs " + compiled);

        Do("click Play");
        // Loading shows at once, and the scene is still Model1 one frame later. After half a
        // second the Start scene has loaded.
        VideoAD.instance.LoadNextScene("Start");
        Assert.True(IsShown("Loading"));
        Host.Frame();
        Assert.Equal("Model1", Scene);
        Host.Run(0.5f);
        Assert.Equal("Start", Scene);
    }

    // ---- rules the job tests pass by ----

    [Fact]
    public void Start_LaterLaunch_KeepsPropsAndShowsPlusOneRecords()
    {
        Fresh();
        Launch();
        PlayerPrefs.SetInt("TotalPut", 1);
        PlayerPrefs.SetInt("TotalFreash", 6);
        // Launching first lets the first-launch grants happen before these values are written. The
        // relaunch then keeps TotalPut 1 and TotalFreash 6 instead of restoring 3.
        SetStats(1, 75, 9, 4);
        Relaunch();

        Assert.Equal("Plus One", Text("GameModeName"));
        Assert.Equal(new[] { "75", "9", "4" }, new[] { Text("BestScoreTxt"), Text("MaxNumbertxt"), Text("PlayCountTxt") });
        Assert.Equal(1, PlayerPrefs.GetInt("TotalPut"));
        Assert.Equal(6, PlayerPrefs.GetInt("TotalFreash"));
    }

    [Fact]
    public void Setting_SoundOnAgain_ClicksAreHeardAgainHereAndOnTheNextScreen()
    {
        Fresh();
        Launch();
        Do("click Setting");
        Do("click Sound");
        // A second press turns sound back on, stored as 2. The clicks on Setting and on Start are
        // heard again.
        Do("click Sound");
        Assert.Equal("soundon", Shown("Sound").GetComponent<Image>().sprite.name);
        Host.TakeReports();
        Do("click ReturnHome");
        Assert.Contains("sound: click", Host.TakeReports());
        Do("click rightBtn");
        Assert.Contains("sound: click", Host.TakeReports());
        Assert.Equal(2, PlayerPrefs.GetInt("Sound"));
    }

    [Theory]
    [InlineData("en_US.UTF-8", false, "Fail!")]
    [InlineData("zh_CN.UTF-8", true, "成功！")]
    public void Setting_Restore_RemovesAdsOnlyWhenOwned(string locale, bool owned, string popUp)
    {
        Fresh(locale);
        // Setting Pays before launch decides whether the store reports the purchase as owned.
        // Restore then sets both the ad_removed flag and AdRemoved, and shows the pop-up in the
        // locale's language.
        UnityEngine.Purchasing.StandInStore.Pays = owned;
        Launch();
        Do("click Setting");
        Do("click Restore");
        Assert.Equal(popUp, Text("popUp"));
        Assert.Equal(owned, AdsManager.instance.ad_removed);
        Assert.Equal(owned ? 1 : 0, PlayerPrefs.GetInt("AdRemoved"));
    }

    [Theory]
    [InlineData(7, 7, true)]
    [InlineData(8, 7, false)]
    [InlineData(7, 8, false)]
    public void End_RatingPanel_OnlyWhileBothPropTotalsAreSevenOrLess(int put, int freash, bool shown)
    {
        Fresh();
        Launch();
        PlayerPrefs.SetInt("TotalPut", put);
        PlayerPrefs.SetInt("TotalFreash", freash);
        // As five earlier games leave it; this Play makes six.
        PlayerPrefs.SetInt("Count", 5);
        PlayMode2();
        LoseMode2();
        Assert.Equal(shown, IsShown("CommentPanel"));
    }

    [Theory]
    [InlineData(0, true)]
    [InlineData(100000, false)]
    public void End_NewScoreBadge_OnlyWhenTheScoreReachesTheBest(int earlierBest, bool badge)
    {
        Fresh();
        Launch();
        PlayMode2();
        // A zero best is never written, so the stored best stays missing. 100000 is above anything
        // LoseMode2 can score, so it stays the best shown and no badge appears.
        if (earlierBest > 0)
        {
            PlayerPrefs.SetInt("Model2BestScore", earlierBest);
        }
        LoseMode2();
        Assert.Equal(PlayerPrefs.GetInt("Model2Score").ToString(), Text("GetScoreTxt"));
        Assert.Equal(Math.Max(earlierBest, PlayerPrefs.GetInt("Model2Score")).ToString(), Text("HisBestScoreTxt"));
        Assert.Equal(badge, IsShown("NewScoreImg"));
    }

    static void PlayMode2()
    {
        // Seeding before entering mode 2 makes the deal and next numbers repeat on every run.
        UnityEngine.Random.InitState(2);
        Do("click rightBtn");
        Do("click Play");
        Do("click CloseHelpBtn");
    }

    /// <summary>
    /// Loses mode 2 six times, pressing Again in between: the rating panel shows only the last time.
    /// </summary>
    static void LoseSixTimes()
    {
        for (int game = 1; game <= 6; game++)
        {
            LoseMode2();
            Assert.Equal(game == 6, IsShown("CommentPanel"));
            // Before the sixth game, Again starts a new mode-2 game that counts as another play.
            if (game < 6)
            {
                Do("click NewModelBtn");
                Assert.Equal("Model2", Scene);
            }
        }
    }

    static void SetStats(int mode, int best, int max, int plays)
    {
        PlayerPrefs.SetInt("Model" + mode + "BestScore", best);
        PlayerPrefs.SetInt("Model" + mode + "MaxNum", max);
        PlayerPrefs.SetInt("Model" + mode + "PlayCount", plays);
    }

    /// <summary>
    /// On a mode-2 board: one pair among tiles that no new tile (16 or less) can match; merging
    /// it leaves no pair, so the game ends.
    /// </summary>
    static void LoseMode2()
    {
        for (int c = 0; c < 5; c++)
        {
            for (int r = 0; r < 5; r++)
            {
                // Even columns alternate 32 and 128 down the rows, and odd columns alternate 64
                // and 256. Every 2×2 block therefore holds four different values, so no two
                // touching cells are equal, diagonals included.
                SetTile(c, r, c % 2 == 0 ? (r % 2 == 0 ? 32 : 128) : (r % 2 == 0 ? 64 : 256));
            }
        }
        // The two 64s at (0, 0) and (0, 1) give the drag its pair.
        SetTile(0, 0, 64);
        SetTile(0, 1, 64);
        Do("drag 0 0 0 1");
        // Six seconds is longer than the three seconds Mode2Tests needs to reach End.
        Do("wait 6");
        Assert.Equal("End", Scene);
    }
}
