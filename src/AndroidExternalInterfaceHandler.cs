/*
 * Routes the game's ad, button, toast, play-services and price requests to singleton managers such
 * as GameConfigs2018.mee, Zenritro_IABManager.mee and Zenritro_GPGManager. The ad and button
 * methods first record the state in mButtonState and replace OnInterfaceCallback only when a
 * callback is passed, then switch on the state. Purchase requests become fixed indices into
 * GameConfigs2018.mee.inappIds_All. The button-text and status queries read values kept in
 * PlayerPrefs and pass any other state to the base class.
 */
using UnityEngine;

/// <summary>
/// The Android handler that ExternalInterfaceHandler.Instance picks. It keeps the button state and
/// callback as the base does, and hands each request to the game's managers.
/// </summary>
public class AndroidExternalInterfaceHandler : ExternalInterfaceHandler
{
    public override void OnAdsRelatedCalls(eADS_STATE mAdsState, int levelNo, ExternalInterfaceCallBack onCallBack = null)
    {
        // Set before the switch, so it holds even for LevelComplete, which returns early.
        mButtonState = eBUTTON_CALL_STATE.AdsState;
        // A null callback keeps whatever callback an earlier call left.
        if (onCallBack != null)
            OnInterfaceCallback = onCallBack;
        AdsPageType pageType = AdsPageType.none;
        switch (mAdsState)
        {
            case eADS_STATE.LevelComplete:
                // LevelComplete goes to showPreLCScoreDouble and returns, so no rotation ad is
                // requested for it.
                GameConfigs2018.mee.showPreLCScoreDouble();
                return;
            case eADS_STATE.Menu:
                pageType = AdsPageType.menu;
                break;
            case eADS_STATE.LevelSelection:
                pageType = AdsPageType.upgradeOrLevelSelection;
                break;
            case eADS_STATE.GamePlay:
            // GamePlay and Pause share the in-game page type; any state not listed keeps
            // AdsPageType.none and still reaches showRotationAds.
            case eADS_STATE.Pause:
                pageType = AdsPageType.ingame;
                break;
            case eADS_STATE.LevelFailed:
                pageType = AdsPageType.lf;
                break;
            case eADS_STATE.ResumePage:
                pageType = AdsPageType.prelf;
                break;
        }
        GameConfigs2018.mee.showRotationAds(levelNo, pageType, false);
    }

    /// <summary>
    /// States without a case here only update mButtonState and the callback.
    /// </summary>
    public override void OnExternalCallFromGame(eBUTTON_CALL_STATE _touchState, ExternalInterfaceCallBack onCallBack = null)
    {
        mButtonState = _touchState;
        if (onCallBack != null)
            OnInterfaceCallback = onCallBack;
        switch (_touchState)
        {
            case eBUTTON_CALL_STATE.PromoCode:
                Zenritro_Utils2018.usePromoCode("Please Enter Promo Code..!");
                break;
            case eBUTTON_CALL_STATE.CoinVideoAds:
                GameConfigs2018.mee.showAnyRewardedVideo(GTARewardType.videoRewardCoins);
                break;
            case eBUTTON_CALL_STATE.ResumeVideoAds:
                GameConfigs2018.mee.showAnyRewardedVideo(GTARewardType.fullhealthresume);
                break;
            // The same index map of inappIds_All as CallBAcksVideoInapps and ShopHandler use.
            case eBUTTON_CALL_STATE.NoAds:
                Zenritro_IABManager.mee.BUY(0);
                break;
            case eBUTTON_CALL_STATE.UnlockAllUpgrades:
                Zenritro_IABManager.mee.BUY(1);
                break;
            case eBUTTON_CALL_STATE.UnlockAllLevels:
                Zenritro_IABManager.mee.BUY(2);
                break;
            case eBUTTON_CALL_STATE.UnlockAllLevelsAndUpgrades:
                Zenritro_IABManager.mee.BUY(3);
                break;
            case eBUTTON_CALL_STATE.Discount:
                // With the six ids set up at boot, Length − 1 is 5; the case always buys whichever
                // id is last in the list.
                Zenritro_IABManager.mee.BUY(GameConfigs2018.mee.inappIds_All.Length - 1);
                break;
            case eBUTTON_CALL_STATE.MoreGames:
                GameConfigs2018.mee.exitAdMee.ONorOff(true);
                break;
            case eBUTTON_CALL_STATE.FBShare:
                // FBShare and Rate are the only cases in this method that call OnReturn at once;
                // the others don't call it here.
                GameConfigs2018.mee.shareFB(string.Empty);
                OnReturn();
                break;
            case eBUTTON_CALL_STATE.Rate:
                // The popup is shown only when RatepopupDynamic.mee is set.
                if (RatepopupDynamic.mee)
                    RatepopupDynamic.mee.gameObject.SetActive(true);
                OnReturn();
                break;
            case eBUTTON_CALL_STATE.GiftBox:
                DiscountPopup.Instance.Open(GameConfigs2018.discountMessage);
                break;
            case eBUTTON_CALL_STATE.YouTubeSubscribe:
                GameConfigs2018.GotoSubscribePage();
                break;
        }
    }

    public override void ShowToastMsg(string description)
    {
        Zenritro_Utils2018.jarToast(description);
    }

    /// <summary>
    /// Neither mButtonState nor the callback changes here; ScoreVal is used only by SubmitScore and
    /// SubmitAchievement, and other states do nothing.
    /// </summary>
    public override void OnPGSRelatedCalls(eBUTTON_CALL_STATE _touchState, int ScoreVal = 0)
    {
        switch (_touchState)
        {
            case eBUTTON_CALL_STATE.SignIn:
                MyAdsManager.Instance.OnCallAuthenticate();
                break;
            case eBUTTON_CALL_STATE.ShowLeaderboard:
                Zenritro_GPGManager.showLeaderBoard();
                break;
            case eBUTTON_CALL_STATE.ShowAchievement:
                Zenritro_GPGManager.showAchievements();
                break;
            case eBUTTON_CALL_STATE.SubmitScore:
                Zenritro_GPGManager.submitScoreToLeaderBoard(ScoreVal);
                break;
            case eBUTTON_CALL_STATE.SubmitAchievement:
                Zenritro_GPGManager.checkAchievementUnlock(ScoreVal);
                break;
        }
    }

    /// <summary>
    /// The price that the billing inventory stored for the product, else "Buy".
    /// </summary>
    public override string getStringForBuyButtons(int buttonId)
    {
        // buttonId must lie between 0 and inappIds_All.Length − 1 (0 to 5 as set up), or the array
        // index throws.
        return PlayerPrefs.GetString(GameConfigs2018.mee.inappIds_All[buttonId], "Buy");
    }

    public override bool getSocialButtonStatus(eBUTTON_CALL_STATE mState)
    {
        switch (mState)
        {
            case eBUTTON_CALL_STATE.NoAds:
                // A missing key reads as an empty string, so only a stored "true" in exactly that
                // case counts.
                return PlayerPrefs.GetString(GameConfigs2018.NoAdsDone) == "true";
            case eBUTTON_CALL_STATE.Rate:
                return PlayerPrefs.GetString("rated") == "true";
            case eBUTTON_CALL_STATE.SignIn:
                // This reads the live sign-in state, not a stored value.
                return Social.localUser.authenticated;
        }
        // Every other state goes to the base implementation.
        return base.getSocialButtonStatus(mState);
    }
}
