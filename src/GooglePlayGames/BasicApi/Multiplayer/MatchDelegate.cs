namespace GooglePlayGames.BasicApi.Multiplayer
{
    /// <summary>
    /// Match delegate. Implement this method to receive match initiation
    /// (either from an invitation or a quickmatch) from the
    /// Games client. Note that this method informs the game that it
    /// should start a match with the given invitation, including the
    /// TurnBasedMatch object and optionally requesting initiation
    /// is done immediatly for foreground matches.
    /// </summary>
    public delegate void MatchDelegate(TurnBasedMatch match, bool shouldAutoLaunch);
}
