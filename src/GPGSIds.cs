/// <summary>
/// Holds a single leaderboard identifier as a compile-time string constant.
/// </summary>
public static class GPGSIds
{
    public const string leaderboard_destroyer_house_simulator_ = "LEADERBOARD_ID_PLACEHOLDER";
}
