using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Facebook.Unity;

/// <summary>
/// The game's settings and ads hub. It sits on the persistent object beside CallBAcksVideoInapps
/// and Zenritro_IABManager, which receive the callbacks sent to this object.
/// </summary>
public class GameConfigs2018 : MonoBehaviour
{
	public enum GameCategory
	{
		Casino,
		Casual,
		Driving,
		Innovative,
		Match3,
		Puzzle,
		Racing,
		Simulation,
		Tapping
	}

	public static GameConfigs2018 mee;
	public GameCategory ThisGameCategory = GameCategory.Racing;
	/// <summary>
	/// The settings file: one key=value a line.
	/// </summary>
	public string settingsPath = "settings.txt";
	public string[] inappIds_All;
	public string[] inappIds_Buy_OneTimeOnly;
	public int videoRewardCoinsToAdd = 500;
	public ExitNewUI exitAdMee;

	public static bool isTester;
	public static bool isLandScapeGame;
	public static bool fromPromo;
	public static string NoAdsDone = "NoAdsDone";
	public static Sprite popupAdImg;
	public static string popupAdClickLink = string.Empty;
	public static Sprite myImgSprite;
	public static string moreGamePubId = string.Empty;
	public static string discountMessage = string.Empty;
	public static string discountID = string.Empty;
	public static int rewardForThisLevel;
	public static int currentLevel;
	public static AdsPageType currentPageType = AdsPageType.none;
	public static GTARewardType currentRewardDetrails = GTARewardType.none;
	public static float adshowenAt;
	public static Dictionary<string, string> finalDataDictionary = new Dictionary<string, string>();
	// Separators of the exitimages setting: sets by SetsSeps, fields by Seps.
	public static string[] SetsSeps = { ";" };
	public static string[] Seps = { "," };

	void Awake()
	{
		mee = this;
	}

	void Start()
	{
		loadSettings();
		Zenritro_UnityAdsManager.loadUnityads();
		Zenritro_AdmobManager.LoadFullScreenAd();
		StartCoroutine(loadImages());
	}

	void loadSettings()
	{
		finalDataDictionary.Clear();
		foreach (string line in System.IO.File.ReadAllLines(settingsPath))
		{
			int eq = line.IndexOf('=');
			if (eq > 0)
				finalDataDictionary[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
		}
		isTester = finalDataDictionary["istester"] == "true";
		isLandScapeGame = finalDataDictionary["islandscape"] == "true";
		popupAdClickLink = finalDataDictionary["popupadlink"];
		moreGamePubId = finalDataDictionary["moregamespubid"];
		discountMessage = finalDataDictionary["discountmessage"];
		discountID = finalDataDictionary["discountid"];
		Zenritro_AdmobManager.adMobID = finalDataDictionary["admobid"];
		Zenritro_UnityAdsManager.UnityAdsID = finalDataDictionary["unityadsid"];
		Zenritro_IABManager.AndroidPublicKey = finalDataDictionary["publickey"];
	}

	IEnumerator loadImages()
	{
		WWW popupImg = new WWW(finalDataDictionary["popupadimage"]);
		WWW taskImg = new WWW(finalDataDictionary["taskicon"]);
		yield return popupImg;
		if (popupImg.error == null)
			popupAdImg = toSprite(popupImg.texture);
		yield return taskImg;
		if (taskImg.error == null)
			myImgSprite = toSprite(taskImg.texture);
		// Signs in once the Play Games platform has been activated in its Start.
		Zenritro_GPGManager.AutoGoogleSignIn();
		if (exitAdMee != null)
			exitAdMee.loadAllExitImages();
	}

	static Sprite toSprite(Texture2D tex)
	{
		return Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0, 0));
	}

	public static void openURL(string url)
	{
		Application.OpenURL(url);
	}

	public static void ShowExitWebView()
	{
		Zenritro_Utils2018.jarclass("showExitWebView", string.Empty);
	}

	public static void HideExitWebView()
	{
		Zenritro_Utils2018.jarclass("hideExitWebView", string.Empty);
	}

	public static void GotoSubscribePage()
	{
		Application.OpenURL("https://www.youtube.com/user/examplechannel/feed");
	}

	/// <summary>
	/// Shows nothing after no-ads; else the loaded AdMob interstitial, else the Unity Ads video,
	/// else asks AdMob for an interstitial that is shown when it loads.
	/// </summary>
	public void showRotationAds(int level, AdsPageType pageType, bool fromLevelComplete)
	{
		currentLevel = level;
		currentPageType = pageType;
		SendMessage("showRotationAds_Start");
		if (PlayerPrefs.GetString(NoAdsDone) != "true"
			&& !Zenritro_AdmobManager.ShowAdmobIfYouCan()
			&& !Zenritro_UnityAdsManager.ShowUnityRewardedAd("video"))
		{
			Zenritro_AdmobManager.needAutoInterstitial = pageType;
			Zenritro_AdmobManager.LoadFullScreenAd();
		}
		SendMessage("showRotationAds_End");
	}

	public bool showAnyRewardedVideo(GTARewardType type)
	{
		currentRewardDetrails = type;
		if (Zenritro_UnityAdsManager.ShowUnityRewardedAd() || Zenritro_AdmobManager.ShowGoogleRewardedAd())
			return true;
		Zenritro_Utils2018.jarToast("No video available right now, please try again later.");
		return false;
	}

	public void onVideoRewarded(bool watchedfull)
	{
		if (currentRewardDetrails == GTARewardType.lcDoubleCoins)
		{
			currentRewardDetrails = GTARewardType.none;
			CallBAcksVideoInapps.afterDoubledMyCoins(watchedfull ? rewardForThisLevel * 2 : rewardForThisLevel);
		}
		else
		{
			SendMessage("VideoWatchedCallBacks", watchedfull);
		}
	}

	/// <summary>
	/// Offers the video that doubles the level's reward; without one the reward is given at once.
	/// </summary>
	public void showPreLCScoreDouble()
	{
		if (!showAnyRewardedVideo(GTARewardType.lcDoubleCoins))
		{
			currentRewardDetrails = GTARewardType.none;
			CallBAcksVideoInapps.afterDoubledMyCoins(rewardForThisLevel);
		}
	}

	/// <summary>
	/// A known code grants the product numbered, from 1, after its last '_'.
	/// </summary>
	public void onPromoCode(string code)
	{
		if (code == Zenritro_Utils2018.promoCode1 || code == Zenritro_Utils2018.promoCode2 || code == Zenritro_Utils2018.promoCode3)
		{
			Zenritro_IABManager.AlreadyBoughtFromGame(int.Parse(code.Substring(code.LastIndexOf('_') + 1)) - 1);
		}
		else
		{
			Zenritro_Utils2018.jarToast("Invalid promo code..!");
		}
	}

	public void shareFB(string message)
	{
		FB.ShareLink(new System.Uri("https://play.google.com/store/apps/details?id=" + Application.bundleIdentifier), Application.productName, message);
	}
}
