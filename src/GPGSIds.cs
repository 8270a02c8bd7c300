/// <summary>
/// Holds constant string identifiers for one achievement and three leaderboards, so callers refer
/// to named fields instead of repeating the literal strings.
/// </summary>
public static class GPGSIds
{
    public const string achievement_60_points = "ACHIEVEMENT_60_POINTS_ID";
    public const string leaderboard_add_three = "LEADERBOARD_ADD_THREE_ID";
    public const string leaderboard_plus_one = "LEADERBOARD_PLUS_ONE_ID";
    public const string leaderboard_match_two = "LEADERBOARD_MATCH_TWO_ID";
}
