namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Leaderboard collection, includes public or social. Social is all the social connections configured on the game
    /// Public is global
    /// </summary>
    public enum LeaderboardCollection
    {
        /// <summary>
        /// Values start at 1, so default(LeaderboardCollection) is 0 and matches neither member.
        /// </summary>
        Public = 1,
        Social = 2
    }
}
