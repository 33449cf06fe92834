/*
 * Routes completion callbacks from rewarded video ads and Google Play purchases to the matching
 * MyAdsManager handlers, and credits coins reported by other sources. Video rewards are chosen by
 * the reward type stored in GameConfigs2018 before the ad was shown. Purchases are matched by
 * comparing the product ID against entries of GameConfigs2018.mee.inappIds_All and the discount
 * ID. Upgrade, levels and all-unlock purchases also store the no-ads flag unless they came through
 * a promo, and the promo flag is cleared after every purchase.
 */
using UnityEngine;

public class CallBAcksVideoInapps : MonoBehaviour
{
	/// <summary>
	/// Second inappIds_All index that grants upgrades; with the default 4, a purchase of
	/// inappIds_All[4] is handled like inappIds_All[1].
	/// </summary>
	public static int UpgradeInapp_backInapp_Index = 4;
	public static int UpgradeInapp_Original_Index = 1;

	public CallBAcksVideoInapps()
	{

	}

	
	public void VideoWatchedCallBacks(bool watchedFully=true)
	{
		// A skipped or partial view grants nothing, and reward types not listed below are ignored
		// too.
		if (!watchedFully)
		{
			return ;
		}

		switch(GameConfigs2018.currentRewardDetrails)
		{
		case GTARewardType.videoRewardCoins:
			{
				MyAdsManager.Instance.VideoSucces_WatchandEarn();
			}
			break;
		case GTARewardType.videoRewardCoinsDouble:
			{
				MyAdsManager.Instance.VideoSucces_WatchandEarnDouble();
			}
			break;
		case GTARewardType.fullhealthresume:
		{
			MyAdsManager.Instance.VideoSucces_ResumeGame();
		}
		break;
		}
	}
	public void InappSuccessCallBacks(Prime31.GooglePurchase purchase)
	{
		InappButtonLocker.lockMyButton(purchase.productId);
		bool unlockflags = false;

		if (purchase.productId == GameConfigs2018.mee.inappIds_All[0])
		{
			Debug.Log("Removed Ads.done.");
			PlayerPrefs.SetString(GameConfigs2018.NoAdsDone, "true");
			MyAdsManager.Instance.NoAdsSuccess();
		}else if (purchase.productId == GameConfigs2018.mee.inappIds_All[1] || purchase.productId == GameConfigs2018.mee.inappIds_All[UpgradeInapp_backInapp_Index])
		{
			unlockflags= true;
			MyAdsManager.Instance.InAppSuccess_Upgrades();
		}else if (purchase.productId == GameConfigs2018.mee.inappIds_All[2])
		{
			unlockflags= true;
			MyAdsManager.Instance.InAppSuccess_Levels();
		}
		else if (purchase.productId == GameConfigs2018.mee.inappIds_All[3] )
		{
			Debug.Log("Unlock your product here");
			unlockflags= true;
			MyAdsManager.Instance.InAppSuccess_All();
		}
		else if (purchase.productId == GameConfigs2018.discountID )
		{
			Debug.Log("Unlock Pro.done............Discount Rewards hear");
			MyAdsManager.Instance.InAppDiscountSuccess();
		}

		// Only the upgrade, levels and all-unlock branches set unlockflags, so a promo-sourced
		// purchase gets its content but not the extra no-ads flag.
		if (unlockflags == true && GameConfigs2018.fromPromo== false)
		{
			PlayerPrefs.SetString(GameConfigs2018.NoAdsDone, "true");
		}
		else
		{
			
		}
		GameConfigs2018.fromPromo = false;
	}



	


	public void showRotationAds_Start()
	{
		Debug.Log("showRotationAds_Start=" + GameConfigs2018.currentPageType);
	}

	public void showRotationAds_End()
	{
		Debug.Log("showRotationAds_End = " + GameConfigs2018.currentPageType);
	}

	public void AddCoinsCallBack(int addedcoins)
	{
		if (addedcoins > 0)
			Zenritro_Utils2018 .jarToast("Coins added... " + addedcoins);

		if (MyAdsManager.Instance)
			MyAdsManager.Instance.Add_Coins (addedcoins);
	}

	public void onPlayfabLoggedIn(string playFabID)
	{
		Debug.Log("playfabID="+playFabID);
	}
	/// <summary>
	/// Credits the doubled amount and records it as the final in-game reward, then returns control
	/// to the external handler in the ads state.
	/// </summary>
	public static	void afterDoubledMyCoins(int coinsDoubled)
	{
		Debug.Log("Coins Doubled..!" + coinsDoubled);
		if (MyAdsManager.Instance)
		{
			MyAdsManager.Instance.Add_Coins (coinsDoubled);
			MyAdsManager.Instance._iFinalRewardInGame = coinsDoubled;
		}
		if (ExternalInterfaceHandler.Instance)
		{
			ExternalInterfaceHandler.Instance.OnReturn (eBUTTON_CALL_STATE.AdsState, string.Empty);
		}
	}

}
