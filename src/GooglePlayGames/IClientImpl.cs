using System;
using GooglePlayGames.BasicApi;
using GooglePlayGames.Native.PInvoke;

namespace GooglePlayGames
{
    /// <summary>
    /// Implementation of the AchievementsClient and PlatformConfiguration factory.
    /// </summary>
    internal interface IClientImpl
    {

        /// <summary>
        /// Sets the gravity for popups (used only on Android).
        /// </summary>
        /// <param name="apiClient">ApiClient instance.</param>
        /// <param name="gravity">Gravity.</param>
        void SetGravityForPopups(System.IntPtr apiClient, Gravity gravity);

        /// <summary>
        /// Creates a Platform Configuration using the given client configuration.
        /// </summary>
        /// <param name="clientConfig">Client configuration with necessary configuration data.</param>
        PlatformConfiguration CreatePlatformConfiguration(PlayGamesClientConfiguration clientConfig);

        /// <summary>
        /// Gets the PlayerStats for the current user. This method works whether the
        /// user is signed in or not.The results are returned in the callback given as
        /// a parameter.
        /// </summary>
        /// <param name="callback">Callback.</param>
        void GetPlayerStats(IntPtr apiClientPtr,
                               Action<CommonStatusCodes, GooglePlayGames.BasicApi.PlayerStats> callback);

        /// <summary>
        /// Creates a TokenClient.
        /// </summary>
        TokenClient CreateTokenClient(bool reset);
    }
}
