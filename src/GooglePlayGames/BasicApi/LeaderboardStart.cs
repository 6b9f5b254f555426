namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Leaderboard start.  Ignored in Quest-enabled leaderboards.  In regular leaderboards,
    /// will dictate wether to center on the player, or start at the top.
    /// </summary>
    public enum LeaderboardStart
    {
        /// <summary>
        /// Starts at the top of the leaderboard.
        /// </summary>
        TopScores = 1,

        /// <summary>
        /// Starts on the player in the leaderboard.  Not available in Quest collections
        /// </summary>
        PlayerCentered = 2
    }
}
