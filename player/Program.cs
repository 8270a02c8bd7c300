// The start: does the Unity player's part and no more. It loads the first scene, "Start", reads one
// typed command a line, lets game time pass through the stand-in engine and prints the screen.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Drives the game from the console: it loads the "Start" scene, lets two seconds of game time pass
/// and prints a text picture of the screen, then does the same after each typed command until
/// "quit" or the end of input, when Quit runs. Command turns a command's words into a button click,
/// a pointer press on board tiles, a swipe from the centre tile, or extra waiting. Board supplies
/// the 25 tiles of whichever mode scene is active. Tile and Swipe turn those tiles into screen
/// points through Camera.main, and Press feeds the points to Host as pointer events with short runs
/// between them. Screenshot reads the same board, the active texts and the buttons.
/// </summary>
public static class Program
{
    const float SecondsPerCommand = 2f;

    public static void Main()
    {
        Console.OutputEncoding = System.Text.Encoding.UTF8;
        SceneManager.LoadScene("Start");
        Host.Run(SecondsPerCommand);
        Console.WriteLine(Screenshot());

        string line;
        // A null line means the input has ended; this leaves the loop just as "quit" does, and
        // both reach Quit.
        while ((line = Console.ReadLine()) != null)
        {
            // Splits on spaces only and drops empty words, so "  tap  1 2" gives ["tap", "1",
            // "2"]; a blank line is skipped without letting time pass.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                continue;
            }
            if (words[0] == "quit")
            {
                break;
            }
            string answer = Command(words);
            if (answer != null)
            {
                Console.WriteLine(answer);
            }
            Host.Run(SecondsPerCommand);
            Console.WriteLine(Screenshot());
        }
        Quit();
    }

    /// <summary>
    /// Carries out one command; returns a message when it could not be done.
    /// </summary>
    public static string Command(string[] words)
    {
        try
        {
            switch (words[0])
            {
                case "click":
                    // The rest of the words are joined back with single spaces, so "click Play
                    // Btn" looks for a button named "Play Btn".
                    return Click(string.Join(" ", words.Skip(1)));
                case "tap":
                    return Press(Tile(int.Parse(words[1]), int.Parse(words[2])), null);
                case "drag":
                    return Press(Tile(int.Parse(words[1]), int.Parse(words[2])), Tile(int.Parse(words[3]), int.Parse(words[4])));
                case "swipe":
                    return Swipe(words[1]);
                case "wait":
                    // Parsed with the invariant culture, so "0.5" reads the same on any machine;
                    // this time comes before the usual two seconds after the command.
                    Host.Run(float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture));
                    return null;
                case "show":
                    return null;
                default:
                    return "commands: click NAME | tap C R | drag C R C2 R2 | swipe up|down|left|right | wait SECONDS | show | quit";
            }
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
        {
            return "bad command: " + string.Join(" ", words);
        }
    }

    /// <summary>
    /// Sends OnApplicationQuit to every behaviour, as the player does when it closes.
    /// </summary>
    public static void Quit()
    {
        // Works on a copy of the list, so receivers that create or destroy objects do not change
        // what is being enumerated; entries that compare equal to null are skipped.
        foreach (GameObject obj in Host.SceneObjects.ToList())
        {
            if (obj != null)
            {
                obj.SendMessage("OnApplicationQuit", null, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    static string Click(string name)
    {
        // Only interactable buttons on objects active in the hierarchy can match; with duplicate
        // names the first one in SceneObjects order wins.
        Button button = Buttons().FirstOrDefault(b => b.gameObject.name == name && b.interactable);
        if (button == null)
        {
            return "no active button " + name;
        }
        // Calls the listeners directly, with no pointer events.
        button.onClick.Invoke();
        return null;
    }

    static IEnumerable<Button> Buttons()
    {
        return Host.SceneObjects.Where(o => o != null && o.activeInHierarchy)
            .SelectMany(o => o.GetComponents<Button>());
    }

    /// <summary>
    /// The current board: 25 tiles, index column*5+row, or null when no board is up.
    /// </summary>
    public static GameObject[] Board()
    {
        GameObject[] board = null;
        // Only the three mode scenes have a board; any other scene leaves it null.
        switch (SceneManager.GetActiveScene().name)
        {
            case "Model1":
                board = Column1.Instance != null ? Column1.Instance.ChessArray : null;
                break;
            case "Model2":
                board = Column2.Instance != null ? Column2.Instance.ChessArray : null;
                break;
            case "Model3":
                board = Column3.Instance != null ? Column3.Instance.ChessArray : null;
                break;
        }
        // A board counts only with exactly 25 tiles, none of them null.
        if (board == null || board.Length != 25 || board.Any(t => t == null))
        {
            return null;
        }
        return board;
    }

    static Vector3 Tile(int column, int row)
    {
        GameObject[] board = Board();
        if (board == null || column < 0 || column > 4 || row < 0 || row > 4)
        {
            throw new IndexOutOfRangeException();
        }
        // Tile (2, 3) is element 2 * 5 + 3 = 13, and its world position becomes a screen point.
        return Camera.main.WorldToScreenPoint(board[column * 5 + row].transform.position);
    }

    static string Press(Vector3 from, Vector3? to)
    {
        Host.PointerDown(from);
        // Holds the pointer down for 0.1 s before any move or release.
        Host.Run(0.1f);
        if (to.HasValue)
        {
            // Moves in a few steps, so each frame's drag sees the pointer on its way.
            for (int step = 1; step <= 5; step++)
            {
                // The points fall at 0.2, 0.4 … 1.0 of the way, so the last move lands exactly on
                // the target after 0.25 s of moves.
                Host.PointerMove(Vector3.Lerp(from, to.Value, step / 5f));
                Host.Run(0.05f);
            }
        }
        Host.PointerUp();
        return null;
    }

    static string Swipe(string way)
    {
        GameObject[] board = Board();
        if (board == null)
        {
            return "no board";
        }
        // Element 12 is column 2, row 2: the middle tile.
        Vector3 centre = Camera.main.WorldToScreenPoint(board[12].transform.position);
        Vector3 move;
        switch (way)
        {
            // Moves 150 screen pixels; Unity's screen y grows upward, so "up" adds to y.
            case "up": move = new Vector3(0, 150, 0); break;
            case "down": move = new Vector3(0, -150, 0); break;
            case "left": move = new Vector3(-150, 0, 0); break;
            case "right": move = new Vector3(150, 0, 0); break;
            default: return "swipe up|down|left|right";
        }
        return Press(centre, centre + move);
    }

    /// <summary>
    /// What the screen shows: the scene, the board, the texts and buttons, and what was played
    /// and shown since the last look.
    /// </summary>
    public static string Screenshot()
    {
        var lines = new List<string>();
        lines.Add("== " + SceneManager.GetActiveScene().name + " ==");
        GameObject[] board = Board();
        if (board != null)
        {
            // Rows run on the outside and columns on the inside, so each printed line is one board
            // row, with columns read left to right.
            for (int row = 0; row < 5; row++)
            {
                var cells = new List<string>();
                for (int column = 0; column < 5; column++)
                {
                    GameObject tile = board[column * 5 + row];
                    // "." marks a hidden tile, "_" an empty one, and anything else shows the
                    // tile's number; every cell is padded to four characters.
                    if (!tile.activeInHierarchy)
                    {
                        cells.Add(".");
                    }
                    else if (tile.GetComponent<SpriteRenderer>().sprite == null)
                    {
                        cells.Add("_");
                    }
                    else
                    {
                        cells.Add(tile.GetComponentInChildren<GUIText>().text);
                    }
                }
                lines.Add("  " + string.Join(" ", cells.Select(c => c.PadLeft(4))));
            }
        }
        foreach (GameObject obj in Host.SceneObjects.Where(o => o != null && o.activeInHierarchy))
        {
            foreach (Text text in obj.GetComponents<Text>())
            {
                if (!string.IsNullOrEmpty(text.text))
                {
                    // Line breaks are flattened, so each text stays on one line.
                    lines.Add(obj.name + ": " + text.text.Replace("\n", " "));
                }
            }
        }
        lines.Add("buttons: " + string.Join(", ", Buttons().Select(b => b.interactable ? b.gameObject.name : b.gameObject.name + " (off)")));
        foreach (string report in Host.TakeReports())
        {
            lines.Add("> " + report);
        }
        return string.Join(Environment.NewLine, lines);
    }
}
