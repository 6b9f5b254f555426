namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Where a given Quest or Event came from. This is the source of potentially
    /// stale data.
    /// </summary>
    public enum DataSource
    {
        /// <summary>
        /// A cache is available, or for some reason the network
        /// couldn't be accessed.
        /// </summary>
        ReadCacheOrNetwork = 0,

        /// <summary>
        /// Force a network only policy. This requires a round trip back to the server
        /// to retrieve the data.
        /// </summary>
        ReadNetworkOnly = 1
    }
}
