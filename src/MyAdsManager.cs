/*
 * Turns ad, purchase and sign-in callbacks into game state changes and into notifications to
 * ExternalInterfaceHandler.Instance. Awake publishes the component as the static Instance. Video
 * rewards add to StaticVariables.iTotalCoins, and the inapp success methods raise the unlocked
 * level count or copy the reference upgrade string before they report the matching button state.
 * It also toggles platform sign-in and starts a Facebook read-permission login.
 */
using System.Collections.Generic;
using UnityEngine;
using Facebook.Unity;

public class MyAdsManager : MonoBehaviour
{
    public static MyAdsManager Instance;
    private bool loginToFB;
    /// <summary>
    /// TotalCoins holds a key name, not a count; it stays null until this component's Start assigns
    /// it.
    /// </summary>
    public static string TotalCoins;
    //yes, this is Coins
    public int _iFinalRewardInGame;
    void Awake() { Instance = this; }


    void Start() { TotalCoins = "TotalCashA"; }
    //yes, this is Coins

    public void OnCallAuthenticate()
    {
        Debug.Log("AUTHENTICATE");
        // One method both signs in and signs out: when already authenticated, it signs out and
        // reports false directly, with no callback to wait for.
        if (Social.localUser.authenticated)
        {
            Zenritro_GPGManager.signOut();
            OnAuthenticationResponse(false);
        }
        else
            Social.localUser.Authenticate(OnAuthenticationResponse); //OnAuthenticationResponse
    }

    void OnAuthenticationResponse(bool isSignedIn)
    {
        Debug.Log("RESPONSE ::" + isSignedIn);
        if (isSignedIn)
            ExternalInterfaceHandler.Instance.OnSignedInResponse();
        else
            ExternalInterfaceHandler.Instance.OnSignedOutResponse();
    }

    /// <summary>
    /// Video Success Watch And Earn
    /// </summary>
    public void VideoSucces_WatchandEarn()
    {
        // The single reward reopens WatchVideoPop, while the double variant below closes it; with
        // a configured reward of 50, this adds 50 and the double adds 100.
        Add_Coins(GameConfigs2018.mee.videoRewardCoinsToAdd);
        if (WatchVideoPop.Instance)
            WatchVideoPop.Instance.gameObject.SetActive(true);
    }
    /// <summary>
    /// Video Success Watch And Earn DOUBLE :)
    /// </summary>
    public void VideoSucces_WatchandEarnDouble()
    {
        Add_Coins(GameConfigs2018.mee.videoRewardCoinsToAdd * 2);
        if (WatchVideoPop.Instance)
            WatchVideoPop.Instance.CloseMe();
    }

    public void VideoSucces_ResumeGame()
    {
        // The resume-game result is only forwarded, and no coins are added.
        ExternalInterfaceHandler.Instance.OnVideoAdsViewSuccess(eVIDEO_ADS_STATE.ResumeGame);
    }


    public void NoAdsSuccess()
    {
        // NoAds reports the button state before the toast, while the unlock methods below show the
        // toast first.
        ExternalInterfaceHandler.Instance.OnReturn(eBUTTON_CALL_STATE.NoAds, string.Empty);
        ExternalInterfaceHandler.Instance.ShowToastMsg("Congratulations !, Ads Removed Successfully..!!");
    }

    public void InAppDiscountSuccess()
    {
        // Setting iUnlockLevels to iTotalLevels marks every level unlocked; with 20 total levels,
        // iUnlockLevels becomes 20.
        StaticVariables.iUnlockLevels = StaticVariables.iTotalLevels;
        StaticVariables.strUnlockedUpgrades = StaticVariables.strUnlockedUpgradesRef; // make sure to call before MainMenuManager
        ExternalInterfaceHandler.Instance.ShowToastMsg("Congratulations !, All Levels & Cars Unlocked Successfully..!!");
        ExternalInterfaceHandler.Instance.OnReturn(eBUTTON_CALL_STATE.Discount, string.Empty);
    }



    public void InAppSuccess_Levels()
    {
        StaticVariables.iUnlockLevels = StaticVariables.iTotalLevels;
        ExternalInterfaceHandler.Instance.ShowToastMsg("Congratulations !, All Levels Unlocked Successfully..!!");
        ExternalInterfaceHandler.Instance.OnReturn(eBUTTON_CALL_STATE.UnlockAllLevels, string.Empty);
    }

    public void InAppSuccess_Upgrades()
    {
        StaticVariables.strUnlockedUpgrades = StaticVariables.strUnlockedUpgradesRef; // make sure to call before MainMenuManager
        ExternalInterfaceHandler.Instance.ShowToastMsg("Congratulations !, All Cars Unlocked Successfully..!!");
        ExternalInterfaceHandler.Instance.OnReturn(eBUTTON_CALL_STATE.UnlockAllUpgrades, string.Empty);
    }
    public void InAppSuccess_All()
    {
        StaticVariables.iUnlockLevels = StaticVariables.iTotalLevels;
        StaticVariables.strUnlockedUpgrades = StaticVariables.strUnlockedUpgradesRef; // make sure to call before MainMenuManager
        ExternalInterfaceHandler.Instance.ShowToastMsg("Congratulations !, All Levels & Cars Unlocked Successfully..!!");
        ExternalInterfaceHandler.Instance.OnReturn(eBUTTON_CALL_STATE.UnlockAllLevelsAndUpgrades, string.Empty);
    }


    /// <summary>
    /// Login To FaceBook
    /// </summary>
    public void FBLogin()
    {
        if (!FB.IsInitialized)
        {
            // When the SDK is not ready, the flag is set and no login request is made.
            loginToFB = true;
            Zenritro_Utils2018.jarToast("Facebook not initialized");
            return;
        }

        FB.LogInWithReadPermissions(new List<string>() { "public_profile", "email", "user_friends" },
                                            HandleFBLoginResult);
    }

    protected void HandleFBLoginResult(IResult result)
    {
        // The error check runs before the cancel check, and only an error clears loginToFB; a
        // cancel or a success leaves it as it was.
        if (!string.IsNullOrEmpty(result.Error))
        {
            Zenritro_Utils2018.jarToast("FB Error..!");
            loginToFB = false;
        }
        else if (result.Cancelled)
        {
            Debug.Log("Cancelled in FB");
        }
        else
        {
            Debug.Log("Logged in FB Done");
        }
    }

    public void Add_Coins(int _coins)
    {
        // The amount is added as given, so a negative value lowers the total.
        StaticVariables.iTotalCoins += _coins;
    }

}
