#if UNITY_ANDROID
using System;
using GooglePlayGames.Native.PInvoke;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames
{
    internal delegate void ReportProgress(string id, double progress, Action<bool> callback);

    internal interface IClientImpl
    {
        void GetPlayerStats(IntPtr apiClient, Action<CommonStatusCodes, PlayGamesLocalUser.PlayerStats> callback);

        TokenClient CreateTokenClient();

        PlatformConfiguration CreatePlatformConfiguration();
    }
}
#endif
