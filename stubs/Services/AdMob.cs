// Stand-in for the Google Mobile Ads (AdMob) Unity plugin's interstitial API; not the real SDK. Ads load on the next frame and showing only prints.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class InterstitialAd
    {
        readonly string adUnitId;
        bool loaded;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<EventArgs> OnAdOpening;

        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            Engine.NextFrame(() =>
            {
                loaded = true;
                if (OnAdLoaded != null) OnAdLoaded(this, EventArgs.Empty);
            });
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        // Drops the ad and its handlers, so a load still pending reports to no one.
        public void Destroy()
        {
            loaded = false;
            OnAdLoaded = null;
            OnAdOpening = null;
        }

        public void Show()
        {
            if (!loaded)
            {
                Debug.Log("AdMob interstitial not loaded: " + adUnitId);
                return;
            }
            loaded = false;
            Debug.Log("AdMob interstitial shown: " + adUnitId);
            if (OnAdOpening != null) OnAdOpening(this, EventArgs.Empty);
        }
    }

    // Named by src/GoogleMobileAds/Common/IAdLoaderClient.cs only; no members are read.
    public class AdFailedToLoadEventArgs : EventArgs
    {
    }

    // Named by src/GoogleMobileAds/Common/IAdLoaderClient.cs only; no members are read.
    public class CustomNativeEventArgs : EventArgs
    {
    }
}
