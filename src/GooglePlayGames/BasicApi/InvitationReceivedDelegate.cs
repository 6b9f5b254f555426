namespace GooglePlayGames.BasicApi
{
    using Multiplayer;

    /// <summary>
    /// Invitation received delegate. Implement this method, taking an Invitation
    /// and a bool shouldAutoAccept, in order to receive invitation
    /// notifications from the Games client.
    /// </summary>
    public delegate void InvitationReceivedDelegate(Invitation invitation, bool shouldAutoAccept);
}
