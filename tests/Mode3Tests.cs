using System.Linq;
using UnityEngine;
using Xunit;

public class Mode3Tests
{
    // Job 9: a swipe merges 1 and 2 into 3 and adds a tile; a full board with no move ends the game.
    [Fact]
    public void SwipeMergesOneAndTwoIntoThreeAndAddsATile_ThenFullBoardWithNoMoveEndsTheGame()
    {
        TestGame.Fresh();
        TestGame.Launch();
        TestGame.Do("click rightBtn");
        TestGame.Do("click rightBtn");
        TestGame.Do("click Play");
        Assert.True(TestGame.IsShown("TeachController"));
        TestGame.Do("click CloseHelpBtn");
        for (int i = 0; i < 25; i++)
        {
            Empty(i / 5, i % 5);
        }
        TestGame.SetTile(0, 2, 1);
        TestGame.SetTile(0, 4, 2);
        string next = TestGame.Text("NextNumTxt");

        TestGame.Do("swipe up");

        string[] board = TestGame.Board();
        Assert.Equal("3", board[0]);
        Assert.Equal(next, board.Skip(1).Single(t => t != ""));

        // Issue 14: a swipe while the last one's tiles still move does nothing (the board took
        // input again on the next frame).
        for (int i = 1; i < 25; i++)
        {
            Empty(i / 5, i % 5);
        }
        QuickSwipe(new Vector3(0, -150, 0));
        QuickSwipe(new Vector3(0, 150, 0));
        Host.Run(1);
        Assert.Equal("3", TestGame.Board()[4]);

        // Full but for the top of column 0; swiping up slides it and the new tile fills the
        // bottom cell. 6s and 12s alternate, so nothing then merges, whatever the new tile.
        for (int c = 1; c < 5; c++)
        {
            for (int r = 0; r < 5; r++)
            {
                TestGame.SetTile(c, r, (c + r) % 2 == 0 ? 6 : 12);
            }
        }
        Empty(0, 0);
        TestGame.SetTile(0, 1, 48);
        TestGame.SetTile(0, 2, 96);
        TestGame.SetTile(0, 3, 192);
        TestGame.SetTile(0, 4, 96);
        next = TestGame.Text("NextNumTxt");

        TestGame.Do("swipe up");

        board = TestGame.Board();
        Assert.Equal(new[] { "48", "96", "192", "96", next }, board.Take(5));
        Assert.False(CtrlManager3.Instance.GetComponent<BoxCollider2D>().enabled); // game over holds it
        TestGame.Do("wait 3");
        Assert.Equal("End", TestGame.Scene);
        Assert.Equal(board.Sum(int.Parse).ToString(), TestGame.Text("GetScoreTxt"));
    }

    // A swipe across the board's middle in three frames, faster than the player's.
    static void QuickSwipe(Vector3 move)
    {
        Vector3 centre = Camera.main.WorldToScreenPoint(Program.Board()[12].transform.position);
        Host.PointerDown(centre);
        Host.Frame();
        Host.PointerMove(centre + move);
        Host.Frame();
        Host.PointerUp();
        Host.Frame();
    }

    // Mode 3's empty cell: no sprite and no text.
    static void Empty(int column, int row)
    {
        GameObject cell = Program.Board()[column * 5 + row];
        cell.GetComponent<SpriteRenderer>().sprite = null;
        cell.GetComponentInChildren<GUIText>().text = null;
    }
}
