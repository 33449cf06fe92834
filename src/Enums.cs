/*
 * Declares the game's shared enumerations: screen and flow states, ad placements, video reward
 * kinds, sound sources, level modes, button actions, achievement slots, device quality tiers,
 * share targets and notification permission states.
 */
using UnityEngine;

/// <summary>
/// Members are numbered from zero in declaration order, so inserting one shifts every later value
/// wherever these enums are stored or compared as integers.
/// </summary>
public enum eGameState
{
	None,
	Menu,
	LevelSelection,
	Upgrades,
	Settings,
	Store,
	Shop,
	GamePlay,
	Pause,
	LevelFailed,
	LevelWin,
	ResumeLevel,
	Task,
	DoubleRewards,
	Help

}

public enum eVIDEO_ADS_STATE
{
	None,
	Coin,
	ResumeGame
}


public enum eBGSoundSource
{
	Menu,
	GamePlay,
	NOSound

}

public enum eEffectSoundSource
{
	noSound,
	Button,
	LevelFail,
	LevelComplete,
	Carchange,
	Crash,
	hit

}

public enum eLEVELMODE
{
		Damage,
		CarHit,
		Combined,
}

public enum eBUTTON_CALL_STATE
{
	None,
	SignIn,
	ShowLeaderboard,
	ShowAchievement,
	SubmitScore,
	SubmitAchievement,
	PromoCode,
	CoinVideoAds,
	ResumeVideoAds,
	Discount,
	MoreGames,
	FBShare,
	SubscribeToUnlock,
	Rate,
	NoAds,
	UnlockAllLevels,
	UnlockAllUpgrades,
	UnlockAllLevelsAndUpgrades,
	GiftBox,
	YouTubeSubscribe,
	AdsState
	
}

/// <summary>
/// Achievement_1 through Achievement_25 take the values 0 to 24, one less than their suffix.
/// </summary>
public enum eACHIEVEMENTS_STATE
{
	
	Achievement_1,
	Achievement_2,
	Achievement_3,
	Achievement_4,
	Achievement_5,
	Achievement_6,
	Achievement_7,
	Achievement_8,
	Achievement_9,
	Achievement_10,
	Achievement_11,
	Achievement_12,
	Achievement_13,
	Achievement_14,
	Achievement_15,
	Achievement_16,
	Achievement_17,
	Achievement_18,
	Achievement_19,
	Achievement_20,
	Achievement_21,
	Achievement_22,
	Achievement_23,
	Achievement_24,
	Achievement_25

}


public enum eDEVICEQUALITY
{

	None,
	Low,
	Medium,
	HighEnd
}

public enum eADS_STATE
{
	None,
	Menu,
	GamePlay,
	LevelComplete,
	LevelFailed,
	ResumePage,
	LevelSelection,
	Pause
}

public enum AdsPageType
{
	none,
	menu,
	upgradeOrLevelSelection,
	ingame,
	lc,
	lf,
	prelf,
	BlankPage
}

/// <summary>
/// WatchVideoPop passes videoRewardCoinsDouble to showAnyRewardedVideo when the player chooses to
/// watch a second video.
/// </summary>
public enum GTARewardType
{
	none,
	videoRewardCoins,
	videoRewardCoinsDouble,
	unlockWeapon,
	unlockmissions,
	fullhealthresume,
	lcDoubleCoins
}

public enum ShareType
{
	FB,
	Twitter,
	whatsapp,
	fbmessenger
}

public enum OSNotificationPermission
{
	NotDetermined,
	Denied,
	Authorized
}
