namespace GooglePlayGames.BasicApi.Nearby
{
    /// <summary>
    /// Message listener.  Listens for notifications of messages from other users
    /// in the nearby connections API, as well as disconnection notifications.
    /// </summary>
    public interface IMessageListener
    {
        /// <summary>
        /// Called when a message is received. This message can be streamed or
        /// reliable.  Remote endpoint id indicates who communicated with us.
        /// </summary>
        /// <param name="remoteEndpointId">Remote endpoint identifier.</param>
        /// <param name="data">Message data.</param>
        /// <param name="isReliableMessage">If set to <c>true</c> is message
        /// guaranteed to arrive.  Otherwise, there are no delivery guarantees.</param>
        void OnMessageReceived(string remoteEndpointId, byte[] data,
            bool isReliableMessage);

        /// <summary>
        /// Callback indicating a remote disconnection.
        /// </summary>
        /// <param name="remoteEndpointId">Remote endpoint identifier.</param>
        void OnRemoteEndpointDisconnected(string remoteEndpointId);
    }
}
