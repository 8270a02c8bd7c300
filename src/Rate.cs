using UnityEngine;

/// <summary>
/// Opens the game's page in the store, where the player can rate it.
/// </summary>
public class Rate
{
    /// <summary>
    /// The store page of this game. The package name is a placeholder, like the leaderboard ids.
    /// </summary>
    public const string STORE_URL = "market://details?id=YOUR_PACKAGE_NAME";

    private static Rate rateInstance = null;

    private Rate()
    {
    }

    public static Rate instance
    {
        get
        {
            if (rateInstance == null)
            {
                rateInstance = new Rate();
            }
            return rateInstance;
        }
    }

    public void RateStar()
    {
        Application.OpenURL(STORE_URL);
    }
}
