/*
 * Defines the mobile ads client operations: initialize with an app id, and set the application
 * volume or mute state.
 */
#region

using GoogleMobileAds.Api;

#endregion

namespace GoogleMobileAds.Common
{
    // Interface for the MobileAds singleton.
    public interface IMobileAdsClient
    {
        void Initialize(string appId);
        void SetApplicationVolume(float volume);
        void SetApplicationMuted(bool muted);
    }
}
