/*
 * Tests the two props in mode 2: scissors, opened by PutoffBtn, and shuffle, opened by
 * RefreashBtn. Each prop's total and its per-mode use count are read back from PlayerPrefs. A
 * fresh launch grants three of each, so one use leaves 2. The second test begins with no scissors
 * left. It checks that an unpaid purchase adds nothing, that a closed-video event pays nothing,
 * and that the watch button grants two.
 */
using System.Linq;
using System.Reflection;
using ChartboostSDK;
using UnityEngine;
using Xunit;

// The props, played in Match Two (mode 2), where nothing merges without a drag.
public class PropTests
{
    static void PlayMode2()
    {
        TestGame.Do("click rightBtn");
        TestGame.Do("click Play");
        TestGame.Do("click CloseHelpBtn");
    }

    [Fact]
    public void ScissorsRemovesATileAndLowersBothCounts_ShuffleKeepsTheSameNumbers()
    {
        TestGame.Fresh();
        TestGame.Launch();
        PlayMode2();
        // Column 2 holds cells 10 to 14, top to bottom, so tapping (2, 2) removes the 4 at index
        // 12.
        int[] column = { 1, 2, 4, 8, 16 };
        for (int r = 0; r < 5; r++) TestGame.SetTile(2, r, column[r]);

        TestGame.Do("click PutoffBtn");
        TestGame.Do("click UseToolBtn");
        TestGame.Do("tap 2 2");
        // The 4 is gone: 1 and 2 fall one row, a new tile comes in on top.
        Assert.Equal(new[] { "1", "2", "8", "16" }, TestGame.Board().Skip(11).Take(4));
        Assert.Equal(2, PlayerPrefs.GetInt("TotalPut"));
        Assert.Equal(1, PlayerPrefs.GetInt("Model2PutoffCount"));
        Assert.Equal("2", TestGame.Text("putoffNumTxt"));

        string[] before = TestGame.Board();
        // Seeding Unity's random state makes the shuffle order the same on every run, so the
        // NotEqual check below does not depend on chance.
        Random.InitState(7);
        TestGame.Do("click RefreashBtn");
        TestGame.Do("click UseToolBtn");
        string[] after = TestGame.Board();
        Assert.NotEqual(before, after);
        // Comparing the two sorted copies checks that the shuffle only permuted the tiles, keeping
        // every value and its count.
        Assert.Equal(before.OrderBy(n => n), after.OrderBy(n => n));
        Assert.All(Program.Board(), t => Assert.True(t.activeInHierarchy));
        Assert.Equal(2, PlayerPrefs.GetInt("TotalFreash"));
        Assert.Equal(1, PlayerPrefs.GetInt("Model2FreashCount"));
    }

    [Fact]
    public void NoScissorsLeftOpensFreePanel_BuyingFailsUnpaid_VideoAddsTwo()
    {
        TestGame.Fresh();
        TestGame.Launch();
        // The first launch has already written the starting three, so this zero is not
        // overwritten. The relaunch then counts as a later launch, which keeps stored prop totals.
        PlayerPrefs.SetInt("TotalPut", 0); // a player who has used up every pair of scissors
        TestGame.Relaunch();
        PlayMode2();

        TestGame.Do("click PutoffBtn");
        Assert.True(TestGame.IsShown("FreePanel"));
        Assert.False(TestGame.IsShown("ToolPanel"));

        // The store is not set to pay, so the purchase fails, shows the failure pop-up and leaves
        // the total at 0.
        TestGame.Do("click BuyPropBtn");
        Assert.Equal("Fail!", TestGame.Text("popUp"));
        Assert.Equal(0, PlayerPrefs.GetInt("TotalPut"));
        TestGame.Do("click ClosePopUpBtn");

        // Issue 14: a video closed before its end pays nothing.
        bool paid = false;
        VideoAD.instance.SetRewardCallback(() => paid = true);
        // Reflection fetches Chartboost's private static close handler, and invoking it raises the
        // rewarded-video close event directly.
        var closed = (System.Action<CBLocation>)typeof(Chartboost).GetField("didCloseRewardedVideo", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        closed(CBLocation.HomeScreen);
        Assert.False(paid);

        // This path pays: the total goes from 0 to 2, and the on-screen counter shows the same
        // value.
        TestGame.Do("click WatchToGetPropBtn");
        Assert.False(TestGame.IsShown("FreePanel"));
        Assert.Equal(2, PlayerPrefs.GetInt("TotalPut"));
        Assert.Equal("2", TestGame.Text("putoffNumTxt"));
    }
}
