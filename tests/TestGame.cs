using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the game as the player does: a clean start, then commands and game time.
/// </summary>
public static class TestGame
{
    /// <summary>
    /// A first launch: no saved data, the given locale, nothing left of an earlier test.
    /// </summary>
    public static void Fresh(string locale = "en_US.UTF-8")
    {
        string data = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(data);
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", data);
        Environment.SetEnvironmentVariable("LC_ALL", null);
        Environment.SetEnvironmentVariable("LC_MESSAGES", null);
        Environment.SetEnvironmentVariable("LANG", locale);
        UnityEngine.Purchasing.StandInStore.Pays = false;
        Host.Reset();
        // The game's own lazy singletons read PlayerPrefs once; a new launch makes them again.
        typeof(AdsManager).GetField("adsInstance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        Host.TakeReports();
    }

    /// <summary>
    /// Starts the game at its Start screen, as the player does.
    /// </summary>
    public static void Launch()
    {
        SceneManager.LoadScene("Start");
        Host.Run(2f);
    }

    /// <summary>
    /// Closes the game and starts it again on the same saved data.
    /// </summary>
    public static void Relaunch()
    {
        Program.Quit();
        Host.Reset();
        typeof(AdsManager).GetField("adsInstance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        Launch();
    }

    /// <summary>
    /// One player command ("click Play", "tap 2 3", "swipe up", ...), then 2 s of game time.
    /// </summary>
    public static void Do(string command)
    {
        string answer = Program.Command(command.Split(' '));
        Assert.True(answer == null, answer);
        Host.Run(2f);
    }

    public static string Scene => SceneManager.GetActiveScene().name;

    /// <summary>
    /// The text of the shown Text object of that name.
    /// </summary>
    public static string Text(string name)
    {
        Text text = Shown(name).GetComponent<Text>();
        Assert.NotNull(text);
        return text.text;
    }

    /// <summary>
    /// The active scene object of that name.
    /// </summary>
    public static GameObject Shown(string name)
    {
        GameObject obj = Host.SceneObjects.FirstOrDefault(o => o != null && o.activeInHierarchy && o.name == name);
        Assert.True(obj != null, "nothing shown is named " + name);
        return obj;
    }

    public static bool IsShown(string name)
    {
        return Host.SceneObjects.Any(o => o != null && o.activeInHierarchy && o.name == name);
    }

    /// <summary>
    /// The tile numbers, index column*5+row ("" for an empty mode-3 cell).
    /// </summary>
    public static string[] Board()
    {
        GameObject[] board = Program.Board();
        Assert.NotNull(board);
        return board.Select(t => t.GetComponent<SpriteRenderer>().sprite == null ? "" : t.GetComponentInChildren<GUIText>().text).ToArray();
    }

    /// <summary>
    /// Writes a number onto a tile, with its sprite, as the game's own code does.
    /// </summary>
    public static void SetTile(int column, int row, int number)
    {
        GameObject tile = Program.Board()[column * 5 + row];
        tile.GetComponentInChildren<GUIText>().text = number.ToString();
        tile.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/MyAtlas/ChessAtlas/" + Math.Min(Math.Max(number % 15, 1), 15));
    }
}
