/*
 * Wraps Unity Ads for this game: loadUnityads initializes the service with the static UnityAdsID,
 * and ShowUnityRewardedAd shows a placement and reports the outcome through
 * HandleShowResultOfUnityAd to GameConfigs2018.mee.onVideoRewarded. A static flag set at show time
 * decides whether a finished view counts as a reward. Showing requires an instance to have run
 * Awake, which stores itself in mee.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class Zenritro_UnityAdsManager : MonoBehaviour
{
    public static string UnityAdsID=string.Empty;
	public static Zenritro_UnityAdsManager mee;
    /// <summary>
    /// Set for the "rewardedVideo" and "rewarded" placements and cleared on a rewarded finish, so
    /// only those placements grant a reward when finished.
    /// </summary>
    static bool isUnityrewardednow = false;
	void Awake()
	{
		mee = this;
    }
    public static void loadUnityads()
    {
        if (Advertisement.isSupported)
        {
            // Initialize the Ads service
            Advertisement.Initialize(UnityAdsID, false);
        }
    }

    static void HandleShowResultOfUnityAd(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("UnityAd successfully shown.");
                {
                    if (isUnityrewardednow == true)
                    {
                        isUnityrewardednow = false;
                        GameConfigs2018.mee.onVideoRewarded(watchedfull: true);
                    }
                }
			Zenritro_FbManager.LogImpressions("UR", GameConfigs2018.currentPageType.ToString(), "finished_ur");
                break;
            // Skips and failures report an unwatched video even for non-rewarded placements.
            case ShowResult.Skipped:
                // Video was not watched till the end
                Debug.Log("The ad was skipped before reaching the end.");
                GameConfigs2018.mee.onVideoRewarded(watchedfull: false);
			Zenritro_FbManager.LogImpressions("UR", GameConfigs2018.currentPageType.ToString(), "skipped_ur");
            break;
            case ShowResult.Failed:
                GameConfigs2018.mee.onVideoRewarded(watchedfull: false);
			Debug.LogError("The ad failed to be shown.");
			Zenritro_FbManager.LogImpressions("UR", GameConfigs2018.currentPageType.ToString(), "failed_ur");

                break;

            default: break;
        }
    }

    public static bool ShowUnityRewardedAd(string locationkey = "rewardedVideo")
    {
        if (mee == null)
        {
            Zenritro_Utils2018.jarToast("Unity Ads Not implemented..!");
            return false;
        }

        if (locationkey == "rewardedVideo" || locationkey == "rewarded")
        {
            isUnityrewardednow = true;
        }
        else
        {
            isUnityrewardednow = false;
        }
        // The "video" placement is suppressed once the no-ads purchase flag is stored, while
        // rewarded placements still show.
        if (locationkey == "video" && PlayerPrefs.GetString(GameConfigs2018.NoAdsDone) == "true")
        {
            Debug.Log("U video = Noads=" + PlayerPrefs.GetString(GameConfigs2018.NoAdsDone));
            return false;
        }
        if (Advertisement.IsReady(locationkey))
        {
            var options = new ShowOptions { resultCallback = HandleShowResultOfUnityAd };
            Advertisement.Show(locationkey, options);
        
            // Only non-rewarded placements update the last-ad time.
            if (locationkey != "rewarded" && locationkey != "rewardedVideo")
                GameConfigs2018.adshowenAt = Time.time;
            return true;
        }
        
        return false;
    }
}
