using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Mode1Tests
{
    static readonly Color Green = new Color(0.55f, 0.78f, 0.29f, 1);
    static readonly Color Grey = new Color(0.68f, 0.75f, 0.76f, 1);

    // First visit to Plus One: close the help, let the deal settle, then lay a board with no
    // group anywhere: 10 on cells whose column+row is even, 8 on the others.
    static void PlayMode1OnQuietBoard()
    {
        TestGame.Fresh();
        TestGame.Launch();
        TestGame.Do("click Play");
        TestGame.Do("click CloseHelpBtn");
        for (int c = 0; c < 5; c++)
            for (int r = 0; r < 5; r++)
                TestGame.SetTile(c, r, (c + r) % 2 == 0 ? 10 : 8);
    }

    static Color HealthColor(int n) => TestGame.Shown("Health" + n).GetComponent<Image>().color;

    // Six, six and a five on the top row: tapping the five makes three sixes.
    static void LayThreeSixesOnTap()
    {
        TestGame.SetTile(0, 0, 6);
        TestGame.SetTile(1, 0, 6);
        TestGame.SetTile(2, 0, 5);
    }

    [Fact]
    public void TapFormingThreeMergesAndScores_TapFormingNoneCostsOneHealth()
    {
        PlayMode1OnQuietBoard();
        LayThreeSixesOnTap();

        TestGame.Do("tap 2 0");
        string[] board = TestGame.Board();
        Assert.Equal("18", TestGame.Text("scoreTxt")); // 6 x 3
        Assert.Equal("7", board[10]);                  // the tapped tile survives, +1
        Assert.InRange(int.Parse(board[0]), 1, 5);     // the other two refilled from above
        Assert.InRange(int.Parse(board[5]), 1, 5);
        Assert.All(Program.Board(), t => Assert.True(t.activeInHierarchy));

        TestGame.Do("tap 4 4");
        Assert.Equal("11", TestGame.Board()[24]);
        Assert.Equal("18", TestGame.Text("scoreTxt"));
        Assert.Equal(4, PlayerPrefs.GetInt("Model1Health"));
        Assert.Equal(Grey, HealthColor(4));
        Assert.Equal(Green, HealthColor(3));

        // Issue 14: when the rescan after a merge finds its group in the last column, the board
        // stays locked until that group has moved too (it was unlocked at once).
        foreach (int r in new[] { 2, 3, 4 }) TestGame.SetTile(4, r, 3);
        LayThreeSixesOnTap();
        Program.Command(new[] { "tap", "2", "0" });
        for (int frame = 0; frame < 120; frame++)
        {
            Host.Frame();
            if (Program.Board().Any(t => !t.activeSelf))
                Assert.False(GlobalParameter.Instance.CanPress1 || CtrlManager1.Instance.GetComponent<BoxCollider2D>().enabled, "unlocked at frame " + frame);
        }
        Assert.Equal("4", TestGame.Board()[24]);
        Assert.True(GlobalParameter.Instance.CanPress1);
    }

    [Fact]
    public void ZeroHealthShowsRevive_VideoRefills_CountdownEndOpensEndWithBoardSumPlusScore()
    {
        PlayMode1OnQuietBoard();
        LayThreeSixesOnTap();
        TestGame.Do("tap 2 0"); // score 18
        // Ten tiles of 10 away from the top row; each tap makes an 11 among 8s: no group.
        string[] misses = { "1 1", "3 1", "0 2", "2 2", "4 2", "1 3", "3 3", "0 4", "2 4", "4 4" };
        foreach (string tile in misses.Take(5))
            TestGame.Do("tap " + tile);
        Assert.True(TestGame.IsShown("WatchPanel"));
        Assert.InRange(int.Parse(TestGame.Text("WatchVideoCountTxt")), 1, 4); // counting down from 5
        Assert.Equal(0, PlayerPrefs.GetInt("Model1Health"));

        TestGame.Do("click WatchToReviveBtn");
        Assert.False(TestGame.IsShown("WatchPanel"));
        Assert.Equal(5, PlayerPrefs.GetInt("Model1Health"));
        Assert.All(Enumerable.Range(0, 5), n => Assert.Equal(Green, HealthColor(n)));

        foreach (string tile in misses.Skip(5))
            TestGame.Do("tap " + tile);
        Assert.True(TestGame.IsShown("WatchPanel"));
        int expected = TestGame.Board().Sum(int.Parse) + int.Parse(TestGame.Text("scoreTxt"));
        TestGame.Do("wait 5");
        Assert.Equal("End", TestGame.Scene);
        Assert.Equal(expected.ToString(), TestGame.Text("GetScoreTxt"));
    }

    [Fact]
    public void HelpLocksTheBoard_ReturnThenPlayResumes_RestartDealsAFreshBoardAndCountsAPlay()
    {
        PlayMode1OnQuietBoard();
        LayThreeSixesOnTap();
        TestGame.Do("tap 2 0"); // score 18
        TestGame.Do("click HelpBtn");
        Assert.True(TestGame.IsShown("TeachImgController"));
        TestGame.Do("tap 4 4");
        Assert.Equal("10", TestGame.Board()[24]);
        TestGame.Do("click CloseHelpBtn");
        Assert.False(TestGame.IsShown("TeachImgController"));
        TestGame.Do("tap 4 4"); // no group: the board, score and health are saved
        string[] played = TestGame.Board();
        Assert.Equal("11", played[24]);

        TestGame.Do("click ReturnStartBtn");
        Assert.Equal("Start", TestGame.Scene);
        int plays = PlayerPrefs.GetInt("Model1PlayCount");
        TestGame.Do("click Play");
        Assert.Equal("Model1", TestGame.Scene);
        Assert.Equal(played, TestGame.Board());
        Assert.Equal(4, PlayerPrefs.GetInt("Model1Health"));
        Assert.Equal(plays, PlayerPrefs.GetInt("Model1PlayCount"));

        TestGame.Do("click NewGameBtn");
        TestGame.Do("click UseReStartBtn");
        Assert.Equal("Model1", TestGame.Scene);
        Assert.All(TestGame.Board(), n => Assert.InRange(int.Parse(n), 1, 5)); // no 8s or 10s left
        Assert.Equal(plays + 1, PlayerPrefs.GetInt("Model1PlayCount"));
        TestGame.Do("click ReturnStartBtn");
        TestGame.Do("click Play");
        Assert.Equal("0", TestGame.Text("scoreTxt")); // the old game's score is not resumed
    }

    // Column1.ScanPanel, run on the first full deal: the middle of three equal tiles in a line
    // or an L drops by one, or becomes 2 when it was 1.
    [Fact]
    public void DealBreaksTriples_MiddleTileDropsByOne_OrBecomesTwoFromOne()
    {
        PlayMode1OnQuietBoard();
        foreach (int r in new[] { 0, 1, 2 }) TestGame.SetTile(0, r, 3);   // a column of 3s
        foreach (int c in new[] { 1, 2, 3 }) TestGame.SetTile(c, 4, 1);   // a row of 1s
        TestGame.SetTile(4, 0, 5); TestGame.SetTile(4, 1, 5); TestGame.SetTile(3, 1, 5); // an L of 5s

        typeof(Column1).GetMethod("ScanPanel", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Column1.Instance, null);

        string[] board = TestGame.Board();
        Assert.Equal(new[] { "3", "2", "3" }, new[] { board[0], board[1], board[2] });
        Assert.Equal(new[] { "1", "2", "1" }, new[] { board[9], board[14], board[19] });
        Assert.Equal(new[] { "5", "4", "5" }, new[] { board[20], board[21], board[16] });
        Assert.Equal(25 - 9, board.Count(n => n == "8" || n == "10")); // nothing else touched
    }

    // CtrlManager1.Scan: the flood fill behind every tap finds an L of equal tiles whole, from
    // either end, and stops at a different tile (a 3 beyond a 4 is not reached).
    [Fact]
    public void GroupScanFindsAnLShapedGroupWholeAndStopsAtADifferentTile()
    {
        PlayMode1OnQuietBoard();
        TestGame.SetTile(1, 1, 3); TestGame.SetTile(1, 2, 3); TestGame.SetTile(1, 3, 3); TestGame.SetTile(2, 3, 3);
        TestGame.SetTile(3, 3, 4); TestGame.SetTile(4, 3, 3);
        GameObject[] board = Program.Board();

        foreach (int start in new[] { 6, 13 })
        {
            var group = new List<GameObject>();
            CtrlManager1.Instance.Scan(start, -1, group, new List<GameObject>());
            Assert.Equal(new[] { 6, 7, 8, 13 }, group.Select(t => Array.IndexOf(board, t)).OrderBy(i => i));
        }
    }
}
