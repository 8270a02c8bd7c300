using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;

/// <summary>
/// Reports best scores to the leaderboard service. A plain singleton, made on first use, so any
/// scene can report without holding an object for it.
/// </summary>
public class Leaderboard
{
    private static Leaderboard leaderboardInstance = null;

    private Leaderboard()
    {
        // Play Games becomes the platform behind Social once, when the singleton is made.
        PlayGamesPlatform.DebugLogEnabled = true;
        PlayGamesPlatform.Activate();
    }

    public static Leaderboard instance
    {
        get
        {
            if (leaderboardInstance == null)
            {
                leaderboardInstance = new Leaderboard();
            }
            return leaderboardInstance;
        }
    }

    /// <summary>
    /// Posts score to the board boardId. Signs the player in first when needed; if the sign-in
    /// fails, the score is not posted.
    /// </summary>
    public void ReportScore(long score, string boardId)
    {
        if (Social.localUser.authenticated)
        {
            PostScore(score, boardId);
        }
        else
        {
            Social.localUser.Authenticate((bool success) =>
            {
                if (success)
                {
                    PostScore(score, boardId);
                }
                else
                {
                    Debug.Log("Login failed, score not reported");
                }
            });
        }
    }

    private void PostScore(long score, string boardId)
    {
        Social.ReportScore(score, boardId, (bool success) =>
        {
            Debug.Log(string.Format("report score {0} to {1}: {2}", score, boardId, success));
        });
    }
}
