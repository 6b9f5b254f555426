namespace GooglePlayGames.BasicApi.Nearby
{
    /// <summary>
    /// Result of initializing.  This should typically be Success.
    /// </summary>
    public enum InitializationStatus
    {
        /// <summary>
        /// Initialization succeeded
        /// </summary>
        Success = 0,

        /// <summary>
        /// User has non up-to-date Google Play Services version,
        /// upgrade required.  No network operations permitted.
        /// </summary>
        VersionUpdateRequired = 1,
        
        /// <summary>
        /// Internal exception occurred initializing.
        /// </summary>
        InternalError = 2
    }
}
