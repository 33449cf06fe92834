/*
 * Keeps one AdMob interstitial on a static instance set in Awake, and every static method reaches
 * the ad through that instance. LoadFullScreenAd requests a fresh interstitial when none is
 * loaded. Its load handler shows an ad at once if needAutoInterstitial names a page and the player
 * is not in game. ShowAdmobIfYouCan and isAdmobFullScreenLoaded answer false when nothing is
 * ready, and the rewarded-ad methods do nothing.
 */
using GoogleMobileAds.Api;
using UnityEngine;


public class Zenritro_AdmobManager : MonoBehaviour  {
	public static string adMobID = string.Empty;

	public static  Zenritro_AdmobManager mee;

	//Interstitial
	InterstitialAd interstitial;
	static bool loadedFirstTimeReward;

	public static AdsPageType needAutoInterstitial = AdsPageType.none;

	void Awake()
	{
		mee = this;

	}

	public static void loadGoogleVideoForFirstTime(){
	}
	//Show Google Rewarded Ad If you have
	public static bool ShowGoogleRewardedAd() {
		return false;
	}


	//Load Admob Ads admobfull
	public static void LoadFullScreenAd() {
        if (mee.interstitial != null)
        {
            Debug.Log("loadFullScreen BeforeAd=" + mee.interstitial.IsLoaded());
        }
		// A loaded ad is kept. A missing or unloaded one is destroyed and replaced, so calling
		// again while a request is still pending drops that request and starts over.
		if (mee.interstitial == null|| (mee.interstitial!=null && mee.interstitial.IsLoaded()==false)){
			if (mee.interstitial != null)
				mee.interstitial.Destroy();
			mee.interstitial = new InterstitialAd(adMobID);
			mee.interstitial.LoadAd(new AdRequest.Builder().Build());
			// The handlers go on each new instance, and the previous instance was destroyed just
			// above.
			mee.interstitial.OnAdOpening += HandleOnAdOpened;
			mee.interstitial.OnAdLoaded += Interstitial_OnAdLoaded;
			Zenritro_Utils2018.jarToast("admob requested.",true,false);
		}else{
			Zenritro_Utils2018.jarToast("No admob requested.already..?",true,false);
		}
	}

    private static void Interstitial_OnAdLoaded(object sender, System.EventArgs e)
    {
        if (GameConfigs2018.currentPageType != AdsPageType.ingame && needAutoInterstitial != AdsPageType.none)
        {
            Debug.Log("Auto Interstital renlatia..!");
            // The page is copied and the flag is cleared before showing, so one load gives at most
            // one automatic show.
            AdsPageType pageType = needAutoInterstitial;
            needAutoInterstitial = AdsPageType.none;
            GameConfigs2018.mee.showRotationAds(GameConfigs2018.currentLevel, pageType,false);
        }
    }
    private static void HandleOnAdOpened(object sender, System.EventArgs args)
	{
       Zenritro_FbManager.LogImpressions("AI", GameConfigs2018.currentPageType.ToString(), "opened_ai");

	}
//FullAds showing
	public static bool ShowAdmobIfYouCan()
	{
		if(mee==null)
		{
			Zenritro_Utils2018.jarToast("Admob Not Implemented.!", false,false);
			return false;
		}

		// Show is called only on a loaded ad, and the returned bool tells the caller whether
		// anything was shown.
		if(mee.interstitial!=null &&mee.interstitial.IsLoaded()){
			mee.interstitial.Show();
			return true;
		}
		return false;
	}

	public static bool isAdmobFullScreenLoaded()
	{
		if(mee==null)
		{
			Zenritro_Utils2018.jarToast("Admob Not Implemented.!", false,false);
			return false;
		}

		if(mee.interstitial==null){
			return false;
		}else{
			return mee.interstitial.IsLoaded();
		}

	}

}
