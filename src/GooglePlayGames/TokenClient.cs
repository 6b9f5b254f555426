/*
 * Declares getters for an email and access token, and for an authorization code and ID token keyed
 * by server client ID.
 */
namespace GooglePlayGames
{
    internal interface TokenClient
    {
        string GetEmail();

        string GetAccessToken();

        string GetAuthorizationCode(string serverClientId);

        string GetIdToken(string serverClientId);
    }
}
