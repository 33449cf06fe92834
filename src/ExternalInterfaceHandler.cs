/*
 * Acts as a single, persistent bridge between the game and platform features such as ads,
 * purchases, sharing and sign-in, where every virtual entry point in this base class only logs and
 * reports immediate success. Game code gets the handler through Instance, whose first use creates
 * a hidden persistent GameObject and picks the concrete component. Requests store the caller's
 * callback in OnInterfaceCallback and the request kind in mButtonState. OnReturn or
 * OnVideoAdsViewSuccess later fire that callback once and clear it. The Extra Settings methods
 * supply fixed popup texts and button visibility that subclasses can override.
 */
using UnityEngine;
using System;

public class ExternalInterfaceHandler : MonoBehaviour
{
    /// <summary>
    /// Holds a one-shot callback: OnReturn and OnVideoAdsViewSuccess both set it back to null after
    /// use, so each request must pass its own callback again.
    /// </summary>
    public ExternalInterfaceCallBack OnInterfaceCallback;
    /// <summary>
    /// Records the last request kind so that OnReturn, called with no argument, can report which
    /// action finished.
    /// </summary>
    protected eBUTTON_CALL_STATE mButtonState = eBUTTON_CALL_STATE.None;

    public static ExternalInterfaceHandler Instance
    {
        get
        {
            // Creation happens lazily on first access, and the GameObject is kept across scene
            // loads so callbacks stored here survive scene changes.
            if (mInstance == null)
            {
                var gob = new GameObject();
                gob.name = "ExternalInterfaceHandler";
                DontDestroyOnLoad(gob);
                // The Android subclass component is added only when Type.GetType resolves that
                // name; otherwise the plain logging handler is used, and both are stored as this
                // base type.
                Type t = Type.GetType("AndroidExternalInterfaceHandler");
                if(t==null)
                {
                    mInstance = gob.AddComponent<ExternalInterfaceHandler>();
                }
                else
                {
                    mInstance = gob.AddComponent<AndroidExternalInterfaceHandler>();
                }
                // This runs once, when the handler is first created, and keeps the screen from
                // dimming for the rest of the session.
                Screen.sleepTimeout = SleepTimeout.NeverSleep;
            }
            return mInstance;
        }
    }

    static ExternalInterfaceHandler mInstance = null;

    #region ADS CALLS
    public delegate void ExternalInterfaceCallBack(eBUTTON_CALL_STATE _btnState);

    /// <summary>
    /// Marks the state as AdsState and keeps the callback, but only logs the ad placement and never
    /// calls OnReturn, so the stored callback waits for a later OnReturn.
    /// </summary>
    public virtual void OnAdsRelatedCalls(eADS_STATE mAdsState,int levelNo, ExternalInterfaceCallBack onCallBack = null)
    {
        Debug.Log("Ads State::" + mAdsState);
        mButtonState = eBUTTON_CALL_STATE.AdsState;
        #region
        // A null argument leaves any earlier callback in place rather than clearing it.
        if (onCallBack != null)
            OnInterfaceCallback = onCallBack;
            switch (mAdsState)
            {
                case eADS_STATE.GamePlay:
                    {
                        Debug.Log("************* GAME PLAY Ads Success:");
                        break;
                    }
                case eADS_STATE.LevelComplete:
                    {
                        Debug.Log("************* LEVEL COMPLETE Ads Success:");
                    }
                    break;
                case eADS_STATE.LevelFailed:
                    {
                        Debug.Log("************* LEVEL FAIL Ads Success:");
                    }
                    break;
                case eADS_STATE.Menu:
                    {
                        Debug.Log("************* MENU Ads Success:");
                    }
                    break;
                case eADS_STATE.ResumePage:
                    {
                        Debug.Log("************* Resume Page Ads Success:");
                    }
                    break;
                case eADS_STATE.LevelSelection:
                    {
                        Debug.Log("************* Level Selection Ads Success:");
                    }
                    break;
                case eADS_STATE.Pause:
                    {
                        Debug.Log("************* Pause Ads Success:");
                    }
                    break;
            }
        #endregion
    }

    #endregion

    #region BUTTON CALLS

    #region EXTERNAL GAME CALLS
    /// <summary>
    /// Most purchase and social cases report success at once through OnReturn, so the callback
    /// fires with the same state. Example: NoAds with callback cb sets mButtonState to NoAds, calls
    /// cb(NoAds), then clears cb. PromoCode, CoinVideoAds, MoreGames, GiftBox and YouTubeSubscribe
    /// only log and leave the callback stored.
    /// </summary>
    public virtual void OnExternalCallFromGame(eBUTTON_CALL_STATE _touchState, ExternalInterfaceCallBack onCallBack = null)
    {
        Debug.Log("::" + _touchState);
        mButtonState = _touchState;
#region
        if (onCallBack != null)
            OnInterfaceCallback = onCallBack;
        switch (_touchState)
        {
            case eBUTTON_CALL_STATE.PromoCode:
                {
                    Debug.Log("************* PROMO CODE Success:");
                    
                }
                break;
            case eBUTTON_CALL_STATE.ResumeVideoAds:
                {
                    Debug.Log("************* RESUME VIDEO Success:");
                    OnReturn();
                }
                break;
            case eBUTTON_CALL_STATE.CoinVideoAds:
                {
                    Debug.Log("************* COIN VIDEO Success:");
                }
                break;
            case eBUTTON_CALL_STATE.Discount:
                {
                    Debug.Log("************* DISCOUNT Success:");
                    OnReturn();
                }
                break;
            case eBUTTON_CALL_STATE.NoAds:
                {
                    Debug.Log("************* NO ADS Success:");
                    OnReturn();
                }
                break;
            case eBUTTON_CALL_STATE.UnlockAllLevels:
                {
                    Debug.Log("************* UNLOCK ALL LEVELS Success:");
                    OnReturn();
                }
                break;
            case eBUTTON_CALL_STATE.UnlockAllUpgrades:
                {
                    Debug.Log("************* UNLOCK ALL UPGRADES Success:");
                    OnReturn();
                }
                break;
            case eBUTTON_CALL_STATE.UnlockAllLevelsAndUpgrades:
                {
                    Debug.Log("************* UNLOCK ALL LEVELS AND UPGRADES Success:");
                    OnReturn();
                }
                break;
            case eBUTTON_CALL_STATE.MoreGames:
                {
                    Debug.Log("************* MORE GAMES Success:");
                }
                break;
            case eBUTTON_CALL_STATE.FBShare:
                {
                    Debug.Log("************* FBSHARE Success:");
                    OnReturn();
                }
                break;
            case eBUTTON_CALL_STATE.Rate:
                {
                    Debug.Log("************* Rate Success:");
                    OnReturn();
                }
                break;
            case eBUTTON_CALL_STATE.GiftBox:
                {
                    Debug.Log("************* Gift Box Success:");
                }
                break;
            case eBUTTON_CALL_STATE.YouTubeSubscribe:
                {
                    Debug.Log("************* Subscribe Success:");
                }
                break;
        }
#endregion
    }
    public virtual void ShowToastMsg(string description)
    {
        Debug.Log("SHOW TOAST SUCCESS :: " + description);
    }
    #endregion

    #region PLAY GAMES SERVICE (SIGNIN/ACHIEVEMENT/LEADERBOARD)
    /// <summary>
    /// Apart from SignIn, every case only logs. ScoreVal appears only in those log messages.
    /// </summary>
    public virtual void OnPGSRelatedCalls(eBUTTON_CALL_STATE _touchState, int ScoreVal = 0)
    {
        switch (_touchState)
        {
            case eBUTTON_CALL_STATE.SignIn:
                {
                    Debug.Log("SIGN IN :: SUCCESS");
                    // Each SignIn call flips the flag, so calls alternate between signed in and
                    // signed out, starting signed in. The matching response is then forwarded to
                    // the menu.
                    isSignedIn = !isSignedIn;
                    if (isSignedIn)
                        OnSignedInResponse();
                    else
                        OnSignedOutResponse();
                }
                break;
            case eBUTTON_CALL_STATE.ShowAchievement:
                {
                    Debug.Log("************* Show Achievement Success:");
                }
                break;
            case eBUTTON_CALL_STATE.ShowLeaderboard:
                {
                    Debug.Log("************* Show Achievement Success:");
                }
                break;
            case eBUTTON_CALL_STATE.SubmitScore:
                {
                    Debug.Log("************* Submit Score Success:" + ScoreVal);
                }
                break;
            case eBUTTON_CALL_STATE.SubmitAchievement:
                {
                    Debug.Log("************* Show Achievement Success:" + ScoreVal);
                }
                break;
        }
    }
    private bool isSignedIn;
    #endregion

    #region ADDITIONAL CALLS
    /// <summary>
    /// A None argument falls back to mButtonState. With no stored callback and an AdsState request,
    /// a toast is shown instead. In every case the callback is cleared afterwards.
    /// </summary>
    public void OnReturn(eBUTTON_CALL_STATE mState = eBUTTON_CALL_STATE.None, string _status = "")
    {
        if (mState == eBUTTON_CALL_STATE.None)
            mState = mButtonState;
        if (OnInterfaceCallback != null)
        {
            OnInterfaceCallback( mState);
        }
        else if (mState == eBUTTON_CALL_STATE.AdsState)
        {
            Zenritro_Utils2018.jarToast("Callback not Added for Level Complete Ads", false, false);
        }
        OnInterfaceCallback = null;
    }
    public void OnSignedInResponse()
    {
        // The response is forwarded only when MenuHandler.Instance tests true, so the call does
        // nothing when no menu exists.
        if (MenuHandler.Instance)
            MenuHandler.Instance.OnSignedInResponse();
    }
    public void OnSignedOutResponse()
    {
        if (MenuHandler.Instance)
            MenuHandler.Instance.OnSignedOutResponse();
    }
    private string _status = string.Empty;
    #endregion


    #region VIDEO ADS RESPONSE
    /// <summary>
    /// The stored callback is invoked, as ResumeVideoAds, only for a ResumeGame reward, yet it is
    /// cleared for every reward type.
    /// </summary>
    public void OnVideoAdsViewSuccess(eVIDEO_ADS_STATE mRewardType)
    {
        Debug.Log("TYPE ::" + mRewardType);
        if(mRewardType==eVIDEO_ADS_STATE.ResumeGame)
        if (OnInterfaceCallback != null)
            OnInterfaceCallback(eBUTTON_CALL_STATE.ResumeVideoAds);
        OnInterfaceCallback = null;
    }
    #endregion

    #endregion


    #region Extra Settings
    /// <summary>
    /// Every buy button gets the same label, whatever its id.
    /// </summary>
    public virtual string getStringForBuyButtons(int buttonId)
    {
        return "Buy";
    }
    public virtual string getStringForPopUps(eBUTTON_CALL_STATE buttonId)
    {
        string discription = "Buy";
        if (buttonId == eBUTTON_CALL_STATE.Rate)
        {
            // The product name is inserted into the prompt, so the text changes with each build's
            // product name.
            discription = "Like Playing"+Application.productName+" Please Rate Us!!";   
        }
        else if (buttonId == eBUTTON_CALL_STATE.FBShare)
        {
            discription = "Like Playing" + Application.productName + " Please Share your happiness!!"; 
        }
        else if (buttonId == eBUTTON_CALL_STATE.Discount)
        {
            discription = "Get Special Discount of 50% OFF!!"; 
        }
        else if (buttonId == eBUTTON_CALL_STATE.MoreGames)
        {
            // The integer overload of Random.Range excludes its upper bound, so this returns one
            // of the strings "1" to "4". Any state not listed here gets "Buy".
            discription= ""+ UnityEngine.Random.Range(1, 5);
        }
        
        return discription;
    }
    /// <summary>
    /// Only SignIn reports active; Discount, Rate, FBShare and any unlisted state return false.
    /// </summary>
    public virtual bool getSocialButtonStatus(eBUTTON_CALL_STATE mState)
    {
        bool isActive = false;
        switch (mState)
        {
            case eBUTTON_CALL_STATE.Discount:
                isActive = false;
                break;
            case eBUTTON_CALL_STATE.Rate:
                isActive = false;
                break;
            case eBUTTON_CALL_STATE.SignIn:
                isActive = true;
                break;
            case eBUTTON_CALL_STATE.FBShare:
                isActive = false;
                break;
        }
        return isActive;
    }
    /// <summary>
    /// Example: Rate with levelNo 2 returns true, and FBShare with levelNo 5 returns true. Any
    /// other level or state returns false.
    /// </summary>
    public virtual bool getRateShareStatus(eBUTTON_CALL_STATE mState, int levelNo)
    {
        bool isActive = false;
        switch (mState)
        {
            case eBUTTON_CALL_STATE.Rate:
               if(levelNo==2)
               isActive = true;
                break;
            case eBUTTON_CALL_STATE.FBShare:
                if (levelNo == 5)
                isActive = true;
                break;
        }
        return isActive;
    }
    #endregion
}
