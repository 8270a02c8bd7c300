using System.Linq;
using publicScrpit;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RuleTests
{
    [Fact]
    public void Mode2GameOver_OnlyWhenNoTwoTouchingTilesAreEqual_DiagonalsIncluded()
    {
        Open(2);
        Tiling2();
        Assert.True(CtrlManager2.Instance.CheckEnding());
        // (column, row) pairs given 512 each: cells 4 and 5 are neighbours by index only.
        (int, int, int, int, bool)[] cases =
        {
            (0, 4, 1, 0, true), (3, 3, 4, 4, false), (4, 0, 3, 1, false), (3, 4, 4, 4, false),
        };
        foreach ((int c1, int r1, int c2, int r2, bool over) in cases)
        {
            Tiling2();
            TestGame.SetTile(c1, r1, 512);
            TestGame.SetTile(c2, r2, 512);
            Assert.True(over == CtrlManager2.Instance.CheckEnding(), $"{c1},{r1} {c2},{r2}");
        }
    }

    [Fact]
    public void Mode2NextNumber_ComesFromOneToSixteen_ThenUpToTheLargestTileOverSixteen()
    {
        Open(2);
        Random.InitState(7);
        Tiling2();
        Assert.Equal(new[] { 1, 2, 4, 8, 16 }, Draws());
        TestGame.SetTile(2, 2, 1024);
        Assert.Equal(new[] { 1, 2, 4, 8, 16, 32, 64 }, Draws());
    }

    [Fact]
    public void Mode3Merges_OneAndTwoMakeThree_EqualFromThreeUp_OneAndOneStay_AndGameOverAgrees()
    {
        Open(3);
        for (int i = 0; i < 25; i++)
        {
            Empty(i);
        }
        // Columns from the top: 1 1 2 | _ 2 _ 2 | 3 3 | _ 6 _ 6 | 6 6 12.
        int[][] columns = { new[] { 1, 1, 2 }, new[] { 0, 2, 0, 2 }, new[] { 3, 3 }, new[] { 0, 6, 0, 6 }, new[] { 6, 6, 12 } };
        for (int c = 0; c < 5; c++)
        {
            for (int r = 0; r < columns[c].Length; r++)
            {
                if (columns[c][r] > 0)
                {
                    TestGame.SetTile(c, r, columns[c][r]);
                }
            }
        }
        TestGame.Do("swipe up");
        string[] board = TestGame.Board();
        Assert.Equal(new[] { "1", "3", "2", "2", "6", "12", "12", "12" }, new[] { 0, 1, 5, 6, 10, 15, 20, 21 }.Select(i => board[i]));
        // Eight tiles and the new one.
        Assert.Equal(9, board.Count(t => t != ""));
        // Issue 10: a merge onto a tile already in place (3 3, 6 6) scores its sum like one where
        // both fly (_ 6 _ 6), and the board is saved with the sums.
        Assert.Equal("30", TestGame.Text("scoreTxt"));
        TestGame.Relaunch();
        TestGame.Do("click Play");
        Assert.Equal(board, TestGame.Board());

        // Issue 6: in discard mode a press on no tile discards nothing (cell 0 was taken for a
        // miss). Every point of this scene's board collider lies within a tile's reach, so the
        // press off the tiles goes to the board's own handlers.
        TestGame.Do("click PutoffBtn");
        TestGame.Do("click UseToolBtn");
        Host.PointerDown(Camera.main.WorldToScreenPoint(new Vector3(0, 3, 0)));
        CtrlManager3.Instance.SendMessage("OnMouseDown");
        CtrlManager3.Instance.SendMessage("OnMouseUp");
        Host.PointerUp();
        Host.Run(1);
        Assert.Equal(board, TestGame.Board());

        // The game-over check follows the same rules on a full board.
        Fill(1);
        Assert.True(CtrlManager3.Instance.IsGameOver());
        TestGame.SetTile(4, 4, 2);
        Assert.False(CtrlManager3.Instance.IsGameOver());
        Fill(3);
        Assert.False(CtrlManager3.Instance.IsGameOver());
    }

    [Fact]
    public void NextOneOrTwo_ALeadOfFiveGivesTheScarcer_ATieGivesTheFirst()
    {
        Open(3);
        GameObject[] board = Program.Board();
        for (int i = 0; i < 25; i++)
        {
            Empty(i);
        }
        for (int i = 0; i < 5; i++)
        {
            TestGame.SetTile(0, i, 1);
        }
        Assert.All(Enumerable.Range(0, 20), _ => Assert.Equal(2, ScriptHelper.returnValue(board, 1, 2)));
        for (int i = 0; i < 5; i++)
        {
            TestGame.SetTile(1, i, 2);
        }
        Assert.Equal(7, ScriptHelper.returnValue(board, 7, 9));
        for (int i = 0; i < 5; i++)
        {
            TestGame.SetTile(2, i, 2);
        }
        Assert.All(Enumerable.Range(0, 20), _ => Assert.Equal(1, ScriptHelper.returnValue(board, 1, 2)));
    }

    [Fact]
    public void FontSizes_ShrinkByDigitCount()
    {
        Open(3);
        GameObject tile = Program.Board()[0];
        Text score = NewUIManager3.Instance.scoreTxt;
        // value, tile font from 80, score font from 50
        (int, int, int)[] cases =
        {
            (999, 80, 50), (1000, 64, 50), (9999, 64, 50), (10000, 56, 45), (99999, 56, 45),
            (100000, 48, 40), (999999, 48, 40), (1000000, 40, 30), (-1, 40, 30),
        };
        foreach ((int value, int tileFont, int scoreFont) in cases)
        {
            tile.GetComponentInChildren<GUIText>().text = value.ToString();
            score.text = value.ToString();
            ScriptHelper.LimitGUIFontsize(tile, 80);
            ScriptHelper.LimitUIFontsize(score, 50);
            Assert.Equal((value, tileFont, scoreFont), (value, tile.GetComponentInChildren<GUIText>().fontSize, score.fontSize));
        }
    }

    [Fact]
    public void SavingMap_NeverLowersAStoredValue_OverSavingMap_AddsTheBoardAndRaisesOnlyTheBest()
    {
        Open(3);
        GameObject[] board = Program.Board();
        Text score = NewUIManager3.Instance.scoreTxt;
        Text best = NewUIManager3.Instance.BestScoreTxt;
        for (int i = 0; i < 25; i++)
        {
            Empty(i);
        }
        // score, best shown, largest tile -> stored score, best, largest, and best shown
        (int, int, int, int, int, int, int)[] saves =
        {
            (30, 20, 12, 30, 30, 12, 30), (10, 5, 6, 30, 30, 12, 10), (40, 20, 24, 40, 40, 24, 40),
        };
        foreach ((int s, int b, int tile, int savedScore, int savedBest, int savedMax, int shownBest) in saves)
        {
            score.text = s.ToString();
            best.text = b.ToString();
            TestGame.SetTile(0, 0, tile);
            ScriptHelper.SavingMap(board, score, best, 0, 0, 0, "S", "B", "M");
            Assert.Equal((savedScore, savedBest, savedMax, shownBest.ToString()),
                (PlayerPrefs.GetInt("S"), PlayerPrefs.GetInt("B"), PlayerPrefs.GetInt("M"), best.text));
        }

        // 25 threes and a shown score of 10 end at 85; the best is set when missing, kept when
        // higher, raised when lower.
        Fill(3);
        score.text = "10";
        foreach ((int stored, int after) in new[] { (-1, 85), (1000, 1000), (50, 85) })
        {
            if (stored >= 0)
            {
                PlayerPrefs.SetInt("OB", stored);
            }
            ScriptHelper.OverSavingMap("Dead", 0, 0, board, score, "OS", "OB");
            Assert.Equal((1, 85, after), (PlayerPrefs.GetInt("Dead"), PlayerPrefs.GetInt("OS"), PlayerPrefs.GetInt("OB")));
        }
    }

    [Fact]
    public void Mode3Board_SavesAndLoadsWithEmptyCells_AMissingSaveLeavesIt()
    {
        Open(3);
        GameObject[] board = Program.Board();
        for (int i = 0; i < 25; i++)
        {
            Empty(i);
        }
        TestGame.SetTile(1, 2, 6);
        TestGame.SetTile(4, 4, 2);
        string[] saved = TestGame.Board();
        Saving.SavingPanel3(board, "round.json");
        Fill(3);

        Saving.LoadPanel3("round.json", board, CtrlManager3.Instance.ChessBG);

        Assert.Equal(saved, TestGame.Board());
        Assert.Equal(new[] { "6", "2" }, new[] { 7, 24 }.Select(i => board[i].GetComponent<SpriteRenderer>().sprite.name));
        Assert.Equal(23, board.Count(t => t.GetComponentInChildren<GUIText>().text == null));

        // Issue 14: a save that is missing leaves the board as it is (the load threw).
        Saving.LoadPanel3("missing.json", board, CtrlManager3.Instance.ChessBG);
        Saving.LoadingPanel1or2("missing.json", board, CtrlManager3.Instance.ChessBG);
        Assert.Equal(saved, TestGame.Board());
    }

    // A first visit to mode 2 or 3, help closed, the deal settled.
    static void Open(int mode)
    {
        TestGame.Fresh();
        TestGame.Launch();
        for (int i = 1; i < mode; i++)
        {
            TestGame.Do("click rightBtn");
        }
        TestGame.Do("click Play");
        TestGame.Do("click CloseHelpBtn");
    }

    // Mode 2: a 2×2 tiling of 32, 64, 128, 256, so no two touching tiles are equal.
    static void Tiling2()
    {
        for (int i = 0; i < 25; i++)
        {
            TestGame.SetTile(i / 5, i % 5, new[] { 32, 128, 64, 256 }[i / 5 % 2 * 2 + i % 2]);
        }
    }

    // The distinct next numbers of 300 draws, in order.
    static int[] Draws()
    {
        return Enumerable.Range(0, 300).Select(_ => int.Parse(CtrlManager2.Instance.RandomNumber(null))).Distinct().OrderBy(n => n).ToArray();
    }

    static void Fill(int number)
    {
        for (int i = 0; i < 25; i++)
        {
            TestGame.SetTile(i / 5, i % 5, number);
        }
    }

    // Mode 3's empty cell: no sprite and no text.
    static void Empty(int index)
    {
        GameObject cell = Program.Board()[index];
        cell.GetComponent<SpriteRenderer>().sprite = null;
        cell.GetComponentInChildren<GUIText>().text = null;
    }
}
