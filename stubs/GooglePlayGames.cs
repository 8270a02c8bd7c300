// Stand-in for the Google Play Games plugin: a plain stand-in written from the game's calls
// (PlayGamesPlatform.DebugLogEnabled and PlayGamesPlatform.Activate). Sign-in and leaderboards
// themselves are the engine stand-in's Social.
namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        private static PlayGamesPlatform platform;

        public static bool DebugLogEnabled { get; set; }

        /// <summary>
        /// Makes Play Games the platform behind Social. Here it only hands back the one platform.
        /// </summary>
        public static PlayGamesPlatform Activate()
        {
            if (platform == null)
            {
                platform = new PlayGamesPlatform();
            }
            return platform;
        }
    }
}
