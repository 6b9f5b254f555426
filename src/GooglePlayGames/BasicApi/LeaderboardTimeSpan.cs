namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Leaderboard time span, daily, weekly, or allTime are the options
    /// available.
    /// </summary>
    public enum LeaderboardTimeSpan
    {
        /// <summary>
        /// Daily resets at midnight meridian time.
        /// </summary>
        Daily = 1,

        /// <summary>
        /// Weekly resets at midnight meridian time on Monday night.
        /// </summary>
        Weekly = 2,

        /// <summary>
        /// No reset.  Aggregates the data from the first time scores were submitted to now.
        /// </summary>
        AllTime = 3
    }
}
