namespace GooglePlayGames.BasicApi.Nearby
{
    /// <summary>
    /// This interface listens to discovery notifications. These callbacks will
    /// tell the discovery listener when an endpoint becomes discoverable or
    /// undiscoverable, allowing this user to learn about their peers.
    /// </summary>
    public interface IDiscoveryListener
    {
        /// <summary>
        /// Called when an endpoint is discovered. Upon receipt of this method,
        /// it's safe to make connection requests to it.
        /// </summary>
        /// <param name="discoveredEndpoint">Discovered endpoint.</param>
        void OnEndpointFound(EndpointDetails discoveredEndpoint);

        /// <summary>
        /// Called when an endpoint is lost.  This corresponds to the departure
        /// of a peer who was previously discovered.  It is only valid to call
        /// any other methods on this endpoint until a subsequent call to
        /// <see cref="OnEndpointFound(EndpointDetails)"/>.
        /// </summary>
        /// <param name="lostEndpointId">Lost endpoint identifier.</param>
        void OnEndpointLost(string lostEndpointId);
    }
}
