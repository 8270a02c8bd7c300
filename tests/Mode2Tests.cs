using System.Linq;
using Xunit;

public class Mode2Tests
{
    // Job 8: a drag onto an equal neighbour doubles it and scores; a board with no pairs ends on End.
    [Fact]
    public void DragOntoEqualNeighbourDoublesAndScores_ThenNoPairsLeftEndsOnEndScreen()
    {
        TestGame.Fresh();
        TestGame.Launch();
        TestGame.Do("click rightBtn");
        TestGame.Do("click Play");
        Assert.True(TestGame.IsShown("TeachImgController"));
        TestGame.Do("click CloseHelpBtn");
        // Values from 32 up in a 2×2 tiling: no touching pair (diagonals count), and no next
        // number (1 to 16) can match. Only the two 512s in column 2 touch.
        for (int c = 0; c < 5; c++)
        {
            for (int r = 0; r < 5; r++)
            {
                TestGame.SetTile(c, r, new[] { 32, 128, 64, 256 }[c % 2 * 2 + r % 2]);
            }
        }
        TestGame.SetTile(2, 1, 512);
        TestGame.SetTile(2, 2, 512);
        string next = TestGame.Text("NextNumTxt");

        TestGame.Do("drag 2 1 2 2");

        // The target doubles, the tile above drops into the hole and the next number falls in on top.
        string[] board = TestGame.Board();
        Assert.Equal(new[] { next, "32", "1024", "128", "32" }, board.Skip(10).Take(5));
        Assert.Equal("Model2", TestGame.Scene);
        TestGame.Do("wait 3");
        Assert.Equal("End", TestGame.Scene);
        // The final score: the merge's 1024 plus the board's tiles.
        Assert.Equal((1024 + board.Sum(int.Parse)).ToString(), TestGame.Text("GetScoreTxt"));
    }
}
