/*
 * Drives the main menu scene: it shows and hides the menu, settings, store, level selection and
 * daily bonus panels, routes each UI button press by name to a page change, a scene load or a call
 * on ExternalInterfaceHandler, and keeps purchase, sound and sign-in buttons in step with
 * StaticVariables. StaticVariables.mGameState works as an input gate: each page transition sets it
 * to None, which no case in OnButtonClick handles, and PopUpAnimationHandler.EntryAnimation writes
 * the new page's state back when its animation ends. Scene changes run behind a full-screen image
 * fade: FadeIn lasts 0.25 s, the load is invoked after the same delay, and it always goes through
 * LoadingScene with the target scene name in StaticVariables.str_SceneToLoad.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MenuHandler : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and OnEnable and cleared in OnDisable, so other code reading it gets null while
    /// this menu is disabled.
    /// </summary>
    public static MenuHandler Instance;

    private bool isPopUpShown;

    public GameObject spr_SignIn;
    public GameObject spr_SignOut;

    public GameObject txt_SoundOn;
    public GameObject txt_SoundOff;
    
  [Header("STORE BUTTONS:")]
    public GameObject btn_UnlockLevels_Store;
    public GameObject btn_UnlockVehicles_Store;
    public GameObject btn_UnlockAll;
    public GameObject btn_NoAds;
    public GameObject btn_UnlockLevels_LS;

    /// <summary>
    /// Static, so it keeps its value across scene reloads. It starts at 1, the menu ad call in
    /// Start fires only while it is 1 and then clears it, and opening the level page sets it back
    /// to 1, so a later return to the menu repeats the ad call only after a visit that opened the
    /// level page.
    /// </summary>
    static int _showAds = 1;

    /// <summary>
    /// Page that the store's Back button reopens; set to Menu when Settings or Store is opened from
    /// the menu.
    /// </summary>
    eGameState mPrevState;
    [Header("PAGES :")]
    public GameObject obj_Menu;
    public GameObject obj_Settings;
    public GameObject obj_Store;
    public GameObject obj_LevelSelection;
    public GameObject obj_LevelSelection_PopUp;
    public GameObject obj_DailyBonus;

    [Header("SOCIAL BUTTONS:")]
    public GameObject btn_Rate;
	
	/// <summary>
	/// Header buttons shared by all pages; each Show...Page coroutine sets their visibility through
	/// the Set...ButtonState methods.
	/// </summary>
	public GameObject obj_PlusButton;
	public GameObject obj_WatchEarn;
	public GameObject obj_Gift;
	public GameObject obj_Back;

    /// <summary>
    /// Level tiles in list order. SetCanvasPosition indexes them by the unlocked count, so when
    /// more than three levels are unlocked the array needs at least iUnlockLevels - 3 entries.
    /// </summary>
    public GameObject[] obj_LEvels;

    /// <summary>
    /// Content and scroll view of the level list, used by SetCanvasPosition to scroll the list
    /// toward the unlocked levels.
    /// </summary>
    public RectTransform _contentRect;
    public ScrollRect _scrRect;

    [Header("FADE ::")]
    public Image _img;
    /// <summary>
    /// Current alpha of the fade image. Starting at 1 means the scene opens covered, and Awake's
    /// FadeOut reveals it.
    /// </summary>
    float alphaVal = 1f;

    void Awake()
    {
        Instance = this;

        // None blocks OnButtonClick until the first page's entry animation sets a real state.
        StaticVariables.mGameState = eGameState.None;

        FadeOut();

        // The sound status is used directly as listener volume, so a status of 0 mutes all audio.
        AudioListener.volume = StaticVariables.iSoundStatus;
    }

    void OnEnable()
    {
        if (Instance == null)
        {
            Instance = this;
        }
    }

    void OnDisable()
    {
        if (Instance)
        {
            Instance = null;
        }

    }

    void Start()
    {
        SetUnlockButtonVisibility();
        SetSocialButtonVisibility();

        checkForSoundButtons();

        // Both flags are consumed here and reset at the end of Start, so the levels page opens
        // only on the one start that follows setting the flag.
        if (StaticVariables.isShowLevelsPage)
        {
            StartCoroutine(ShowLevelSelectionPage());
            _showAds = 1;
        }

        else
        {
            if (_showAds == 1)
            {
                _showAds = 0;
                ExternalInterfaceHandler.Instance.OnAdsRelatedCalls(eADS_STATE.Menu, StaticVariables.iCurrentLevel);
            }
            StartCoroutine(ShowMenuPage());
        }

        if (SoundsHandler.Instance)
        {
            SoundsHandler.Instance.OnChangeBGSound(eBGSoundSource.Menu);
        }
        StaticVariables.isShowUpgrades = false;
        StaticVariables.isShowLevelsPage = false;

    }

    public void OnButtonClick(string _btnName)
    {
        Debug.Log("STATE : " + StaticVariables.mGameState + " :: " + _btnName);
        // The click sound plays before the state check, so it also sounds for clicks that are then
        // ignored while the state is None.
        if (SoundsHandler.Instance)
        {
            SoundsHandler.Instance.OnPlayEffect(eEffectSoundSource.Button);
        }

        // Buttons are matched by the string the UI passes in. A state with no case here, such as
        // None during a transition, ignores every click.
        switch (StaticVariables.mGameState)
        {
            case eGameState.Menu:
                if (_btnName == "Play")
                {
                    // Clearing the state first stops a second click from starting another fade and
                    // load during the 0.25 s delay.
                    StaticVariables.mGameState = eGameState.None;
                    FadeIn();
                    Invoke("OnMenuPlayClick", 0.25f);
                }

                else if (_btnName == "LB")
                {
                    ExternalInterfaceHandler.Instance.OnPGSRelatedCalls(eBUTTON_CALL_STATE.ShowLeaderboard);
                }
                else if (_btnName == "Ach")
                {
                    ExternalInterfaceHandler.Instance.OnPGSRelatedCalls(eBUTTON_CALL_STATE.ShowAchievement);
                }
                else if (_btnName == "Settings")
                {
                    // The menu starts its exit after 0.15 s and the settings page starts 0.51 s
                    // after the click. Input stays blocked until the settings entry animation
                    // restores a state.
                    mPrevState = eGameState.Menu;
                    StaticVariables.mGameState = eGameState.None;
                    StartCoroutine(CloseMenuPage(0.15f));
                    StartCoroutine(ShowSettingsPage(0.51f));
                }
                else if (_btnName == "Store")
                {
                    mPrevState = eGameState.Menu;
                    StaticVariables.mGameState = eGameState.None;
                    StartCoroutine(CloseMenuPage(0.15f));
                    StartCoroutine(ShowStorePage(0.51f));
                }
                else if (_btnName == "Free500" || _btnName == "FreeCoins")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.CoinVideoAds);
                }
                else if (_btnName == "MoreGames")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.MoreGames);
                }
                else if (_btnName == "Rate")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.Rate);
                    // Re-checks the rate status after 0.5 s and hides the rate button if the check
                    // then reports true.
                    Invoke("SetSocialButtonVisibility", 0.5f);
                }
                else if (_btnName == "FreeGift")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.GiftBox);
                }
                
                else if (_btnName == "DailyBonusClose")
                {
                    StartCoroutine(CloseDailyBonusPage(0.25f));
                }
                break;
            case eGameState.Store:
                if (_btnName == "Levels")
                {
                    // OnInAppReturn is handed over as the callback; when it runs it writes the
                    // unlocked values and hides the matching store buttons.
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.UnlockAllLevels, OnInAppReturn);
                }
                else if (_btnName == "Upgrades" || _btnName == "Vehicles")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.UnlockAllUpgrades, OnInAppReturn);
                }
                else if (_btnName == "All")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.UnlockAllLevelsAndUpgrades, OnInAppReturn);
                }
                else if (_btnName == "NoAds")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.NoAds, OnInAppReturn);
                }
                else if (_btnName == "Free500" || _btnName == "FreeCoins")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.CoinVideoAds);
                }
                else if (_btnName == "MoreGames")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.MoreGames);
                }
                else if (_btnName == "Back")
                {
					StaticVariables.mGameState = eGameState.None;
					StartCoroutine(CloseStorePage(0.15f));
					
					// Reopens the page that mPrevState recorded when the store was entered.
					if(mPrevState == eGameState.Menu)
					{
						StartCoroutine(ShowMenuPage(0.55f));
					}
					else if(mPrevState == eGameState.Settings)
					{
						StartCoroutine(ShowSettingsPage(0.55f));
					}
					else if(mPrevState == eGameState.Store)
					{
						StartCoroutine(ShowStorePage(0.55f));
					}
                }
                	else if (_btnName == "FreeGift")
				{
					ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.GiftBox);
				}
                break;
            case eGameState.Settings:
                if (_btnName == "Free500" || _btnName == "FreeCoins")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.CoinVideoAds);
                }
                else if (_btnName == "SignIn")
                {
                    ExternalInterfaceHandler.Instance.OnPGSRelatedCalls(eBUTTON_CALL_STATE.SignIn);
                }
                else if (_btnName == "MoreGames")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.MoreGames);
                }
                else if (_btnName == "Back")
                {
                    StaticVariables.mGameState = eGameState.None;
                    StartCoroutine(CloseSettingsPage(0.15f));
                    StartCoroutine(ShowMenuPage(0.51f));
                }
                else if (_btnName == "Promo")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.PromoCode);
                }
            	else if (_btnName == "FreeGift")
				{
					ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.GiftBox);
				}
                else if (_btnName == "Sounds")
                {
                    if (SoundsHandler.Instance)
                    {
                        SoundsHandler.Instance.ChangeSoundState();
                    }
                    // checkForSoundButtons reads iSoundStatus 0.1 s after the toggle request
                    // rather than immediately.
                    Invoke("checkForSoundButtons", 0.1f);
                }
                break;
            case eGameState.LevelSelection:
                if (_btnName == "Back")
                {
                    StaticVariables.mGameState = eGameState.None;
                    // Back from level selection goes to the upgrade page, the same destination as
                    // Play on the menu.
                    FadeIn();
                    Invoke("OnMenuPlayClick", 0.25f);
                }
                else if (_btnName == "UnlockLevels")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.UnlockAllLevels, OnInAppReturn);
                }

                else if (_btnName == "Levels")
                {
                    StaticVariables.mGameState = eGameState.None;
                    FadeIn();
                    // After the fade, OnPlayClick loads the scene for the level held in
                    // StaticVariables.iCurrentLevel.
                    Invoke("OnPlayClick", 0.25f);
                }
                else if (_btnName == "Close")
                {
                    // Closing the pop-up leaves the state at LevelSelection, so the page stays
                    // usable.
                    obj_LevelSelection_PopUp.SetActive(false);
                }
                break;
        }
    }

    /// <summary>
    /// The target scene is stored statically, and LoadingScene is the scene actually loaded here.
    /// </summary>
    void OnMenuPlayClick()
    {
            StaticVariables.str_SceneToLoad = "UpgradePage";
            SceneManager.LoadScene("LoadingScene");
    }

    void OnPlayClick()
    {
        // The three level lists are tested in order, and the first one that contains the current
        // level picks the scene. If none does, str_LoadedSceneToLoad keeps the value it held
        // before.
        if (StaticVariables._Scene1_Levels.Contains(StaticVariables.iCurrentLevel))
        {
            StaticVariables.str_LoadedSceneToLoad = "InsaneCarCrash_1";
        }
        else if (StaticVariables._Scene2_Levels.Contains(StaticVariables.iCurrentLevel))
        {
            StaticVariables.str_LoadedSceneToLoad = "InsaneCarCrash_2";
        }
        else if (StaticVariables._Scene3_Levels.Contains(StaticVariables.iCurrentLevel))
        {
            StaticVariables.str_LoadedSceneToLoad = "InsaneCarCrash_3";
        }
		
        StaticVariables.str_SceneToLoad = StaticVariables.str_LoadedSceneToLoad;
			
        SceneManager.LoadScene("LoadingScene");
    }

    void checkForSoundButtons()
    {
        // A status of 0 shows txt_SoundOn and any other value shows txt_SoundOff, so exactly one
        // label is active.
        if (StaticVariables.iSoundStatus == 0)
        {
            txt_SoundOff.SetActive(false);
            txt_SoundOn.SetActive(true);
        }
        else
        {
            txt_SoundOn.SetActive(false);
            txt_SoundOff.SetActive(true);
        }
    }

    public void OnSignedInResponse()
    {
        spr_SignIn.SetActive(false);
        spr_SignOut.SetActive(true);
    }

    public void OnSignedOutResponse()
    {
        spr_SignIn.SetActive(true);
        spr_SignOut.SetActive(false);
    }

    /// <summary>
    /// Asks ExternalInterfaceHandler for the sign-in status each time the settings page opens, and
    /// shows the matching sprite through the same methods that the sign-in responses use.
    /// </summary>
    void CheckSignInState()
    {
        if (ExternalInterfaceHandler.Instance.getSocialButtonStatus(eBUTTON_CALL_STATE.SignIn))
        {
            OnSignedInResponse();
        }
        else
        {
            OnSignedOutResponse();
        }
    }

    /// <summary>
    /// Callback for purchase requests. Each handled state copies the "all unlocked" values into
    /// StaticVariables so that the equality tests in SetUnlockButtonVisibility pass. Discount
    /// unlocks upgrades just as UnlockAllUpgrades does, and unhandled states do nothing.
    /// </summary>
    public void OnInAppReturn(eBUTTON_CALL_STATE mState)
    {
        switch (mState)
        {
            case eBUTTON_CALL_STATE.Discount: 
                StaticVariables.strUnlockedUpgrades = StaticVariables.strUnlockedUpgradesRef;
                SetUnlockButtonVisibility();
                break;

            case eBUTTON_CALL_STATE.NoAds:
                SetUnlockButtonVisibility();
                break;

            case eBUTTON_CALL_STATE.UnlockAllUpgrades:
                StaticVariables.strUnlockedUpgrades = StaticVariables.strUnlockedUpgradesRef;
                SetUnlockButtonVisibility();
                break;

            case eBUTTON_CALL_STATE.UnlockAllLevels:
                StaticVariables.iUnlockLevels = StaticVariables.iTotalLevels;
                SetUnlockButtonVisibility();
                break;

            case eBUTTON_CALL_STATE.UnlockAllLevelsAndUpgrades:
                StaticVariables.iUnlockLevels = StaticVariables.iTotalLevels;
                StaticVariables.strUnlockedUpgrades = StaticVariables.strUnlockedUpgradesRef;
                SetUnlockButtonVisibility();
                break;
        }
    }

    /// <summary>
    /// Only hides buttons and never shows them, so it can be called again after every purchase.
    /// Upgrades count as unlocked when strUnlockedUpgrades equals strUnlockedUpgradesRef, and
    /// levels count when iUnlockLevels equals iTotalLevels. For example, with 12 of 12 levels
    /// unlocked but upgrades still locked, both level buttons are hidden while btn_UnlockAll stays.
    /// </summary>
    void SetUnlockButtonVisibility()
    {
        bool AreLevelsUnlocked = false;
        bool AreUpgradesUnlocked = false;

        if (StaticVariables.strUnlockedUpgrades == StaticVariables.strUnlockedUpgradesRef)
        {
            AreUpgradesUnlocked = true;
        }
        if (StaticVariables.iUnlockLevels == StaticVariables.iTotalLevels)
        {
            AreLevelsUnlocked = true;
        }

        if (ExternalInterfaceHandler.Instance.getSocialButtonStatus(eBUTTON_CALL_STATE.NoAds))
        {
            btn_NoAds.SetActive(false);
        }

        if (AreLevelsUnlocked)
        {
            btn_UnlockLevels_Store.SetActive(false);
            btn_UnlockLevels_LS.SetActive(false);
            // Lays out the level list again while it is on screen, so newly unlocked levels show
            // without reopening the page.
            if(StaticVariables.mGameState == eGameState.LevelSelection)
            {
                SetCanvasPosition();
            }
            if (obj_LevelSelection_PopUp.activeInHierarchy)
            {
                obj_LevelSelection_PopUp.SetActive(false);
            }

        }

        if (AreUpgradesUnlocked)
        {
            btn_UnlockVehicles_Store.SetActive(false);
        }

        if (AreLevelsUnlocked && AreUpgradesUnlocked)
        {
            btn_UnlockAll.SetActive(false);
        }
    }

    void SetSocialButtonVisibility()
    {
        if (ExternalInterfaceHandler.Instance.getSocialButtonStatus(eBUTTON_CALL_STATE.Rate))
        {
            btn_Rate.SetActive(false);
        }
    }
    
	/// <summary>
	/// Also toggles the ButtonClickAnimation on the button's parent, so that animation is enabled
	/// only while the plus button is visible.
	/// </summary>
	void SetPlusButtonState(bool Visibility)
	{
		obj_PlusButton.SetActive(Visibility);
		obj_PlusButton.transform.parent.GetComponent <ButtonClickAnimation>().enabled = Visibility;
	}

	void SetFree500ButtonState(bool Visibility)
	{
		obj_WatchEarn.SetActive(Visibility);
	}

	void SetGiftButtonState(bool Visibility)
	{
		obj_Gift.SetActive(Visibility);
	}

	void SetBackButtonState(bool Visibility)
	{
		obj_Back.SetActive(Visibility);
	}
	
	/// <summary>
	/// Sets the header buttons for the menu and plays the entry animation with a 0.25 s delay. One
	/// second later it opens the daily bonus panel if that is available and its claimed state is 0.
	/// </summary>
	IEnumerator ShowMenuPage(float delay = 0)
    {
        yield return new WaitForSeconds(delay);

        // Blocks clicks until EntryAnimation sets Menu.
        StaticVariables.mGameState = eGameState.None;

		SetPlusButtonState(true);
		SetFree500ButtonState(true);
		SetGiftButtonState(true);
		SetBackButtonState(false);

        obj_Menu.SetActive(true);
        StartCoroutine(obj_Menu.GetComponent<PopUpAnimationHandler>().EntryAnimation(eGameState.Menu,0.25f));

        SetSocialButtonVisibility();

        yield return new WaitForSeconds(1f);

        if (DailyBonusScript.isDailyBonusAvaliable && DailyBonusScript.i_DailyBonusClaimedState == 0)
        {
            StartCoroutine(ShowDailyBonusPage());
        }

    }

    /// <summary>
    /// ExitAnimation fades the panel and then deactivates it, so no SetActive(false) is needed
    /// here.
    /// </summary>
    IEnumerator CloseMenuPage(float delay = 0)
    {
        yield return new WaitForSeconds(delay);
        StartCoroutine(obj_Menu.GetComponent<PopUpAnimationHandler>().ExitAnimation());
    }

    IEnumerator ShowStorePage(float delay = 0)
    {
        yield return new WaitForSeconds(delay);
        StaticVariables.mGameState = eGameState.None;
		
		SetPlusButtonState(false);
		SetFree500ButtonState(false);
		SetGiftButtonState(false);
		SetBackButtonState(true);
		
        obj_Store.SetActive(true);
        StartCoroutine(obj_Store.GetComponent<PopUpAnimationHandler>().EntryAnimation(eGameState.Store , 0));
    }

    IEnumerator CloseStorePage(float delay = 0)
    {
        yield return new WaitForSeconds(delay);
        StartCoroutine(obj_Store.GetComponent<PopUpAnimationHandler>().ExitAnimation());
    }

    /// <summary>
    /// Refreshes each level tile's lock display, then forces a canvas layout pass so the positions
    /// read below are current. With more than three levels unlocked, it sets anchoredPosition.x to
    /// the content's x minus the x of tile iUnlockLevels - 4, both measured in scroll view space.
    /// For example, with 7 unlocked, tile 3 at x 900 and the content at x 0 give -900. With three
    /// or fewer unlocked, the list keeps its position.
    /// </summary>
    void SetCanvasPosition()
    {
        foreach(GameObject _obj in obj_LEvels)
        {
            _obj.GetComponent<LevelDataUI>().SetLockValues();
        }

        Canvas.ForceUpdateCanvases();

        if (StaticVariables.iUnlockLevels > 3)
        {
            float _pos = _scrRect.transform.InverseTransformPoint(_contentRect.position).x - _scrRect.transform.InverseTransformPoint(obj_LEvels[(StaticVariables.iUnlockLevels - 4)].transform.position).x;
            _contentRect.anchoredPosition = new Vector2(_pos, _contentRect.anchoredPosition.y);
        }
    }

    /// <summary>
    /// On a visit with exactly four levels unlocked and no "Show_LS_InApp" key in PlayerPrefs, it
    /// stores the key and requests the unlock-all-levels purchase instead of making the ad call, so
    /// this happens once while the key remains. Otherwise it counts visits: when the counter goes
    /// from 4 to 5 and levels are not all unlocked, the unlock pop-up opens and the counter resets
    /// to 0.
    /// </summary>
    IEnumerator ShowLevelSelectionPage(float delay = 0)
    {
        yield return new WaitForSeconds(delay);
        if (!PlayerPrefs.HasKey("Show_LS_InApp") && StaticVariables.iUnlockLevels == 4)
        {
            
            PlayerPrefs.SetInt("Show_LS_InApp", 1);
            ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.UnlockAllLevels, OnInAppReturn);
        }
        else
        {
            ExternalInterfaceHandler.Instance.OnAdsRelatedCalls(eADS_STATE.LevelSelection, StaticVariables.iCurrentLevel);

            StaticVariables.iShowLevelsPopUP = StaticVariables.iShowLevelsPopUP + 1;
            if (StaticVariables.iShowLevelsPopUP == 5 && StaticVariables.iTotalLevels != StaticVariables.iUnlockLevels)
            {
                StaticVariables.iShowLevelsPopUP = 0;
                obj_LevelSelection_PopUp.SetActive(true);
            }
        }
        // Input stays blocked until the entry animation sets LevelSelection.
        StaticVariables.mGameState = eGameState.None;

        // The list is positioned before the page is activated and animated.
        SetCanvasPosition();
		
		SetPlusButtonState(false);
		SetFree500ButtonState(false);
		SetGiftButtonState(false);
		SetBackButtonState(true);
		
        obj_LevelSelection.SetActive(true);
        StartCoroutine(obj_LevelSelection.GetComponent<PopUpAnimationHandler>().EntryAnimation(eGameState.LevelSelection, 0));
    }

    IEnumerator CloseLevelSelectionPage(float delay = 0)
    {
        yield return new WaitForSeconds(delay);
        StartCoroutine(obj_LevelSelection.GetComponent<PopUpAnimationHandler>().ExitAnimation());
    }

    /// <summary>
    /// Uses eGameState.Menu as the entry state, so once the panel is shown, clicks go to the menu
    /// case, which handles DailyBonusClose.
    /// </summary>
    IEnumerator ShowDailyBonusPage(float delay = 0)
    {
        yield return new WaitForSeconds(delay);
        StaticVariables.mGameState = eGameState.None;
        obj_DailyBonus.SetActive(true);
        StartCoroutine(obj_DailyBonus.GetComponent<PopUpAnimationHandler>().EntryAnimation(eGameState.Menu, 0));
    }

    IEnumerator CloseDailyBonusPage(float delay = 0.1f)
    {
        yield return new WaitForSeconds(delay);
        StartCoroutine(obj_DailyBonus.GetComponent<PopUpAnimationHandler>().ExitAnimation());
    }

    /// <summary>
    /// Sign-in and sound labels are refreshed on every opening, so they reflect the current status.
    /// </summary>
    IEnumerator ShowSettingsPage(float delay = 0)
    {
        yield return new WaitForSeconds(delay);
        StaticVariables.mGameState = eGameState.None;
		
		SetPlusButtonState(false);
		SetFree500ButtonState(true);
		SetGiftButtonState(true);
		SetBackButtonState(true);
		
        obj_Settings.SetActive(true);
        CheckSignInState();
        checkForSoundButtons();
        StartCoroutine(obj_Settings.GetComponent<PopUpAnimationHandler>().EntryAnimation(eGameState.Settings, 0));
    }

    IEnumerator CloseSettingsPage(float delay = 0)
    {
        yield return new WaitForSeconds(delay);
        StartCoroutine(obj_Settings.GetComponent<PopUpAnimationHandler>().ExitAnimation());
    }

    #region FADE
    /// <summary>
    /// Tweens from the current alpha rather than from a fixed value, so a fade started partway
    /// through continues smoothly. Its 0.25 s matches the Invoke delay before scene loads.
    /// </summary>
    public void FadeIn()
    {

        iTween.ValueTo(gameObject, iTween.Hash(
                                          "from", alphaVal,
                                          "to", 1f,
                                          "time", 0.25f,
                                          "easetype", iTween.EaseType.linear,
                                          "onupdate", "OnValueChange",
                                          "onupdatetarget", gameObject
                                          ));
    }

    public void FadeOut()
    {

        iTween.ValueTo(gameObject, iTween.Hash(
                                          "from", alphaVal,
                                          "to", 0f,
                                          "time", 0.25f,
                                          "easetype", iTween.EaseType.linear,
                                          "onupdate", "OnValueChange",
                                          "onupdatetarget", gameObject
                                          ));
    }

    /// <summary>
    /// iTween calls this by name as the onupdate target, so its name and float parameter must stay
    /// as they are.
    /// </summary>
    public void OnValueChange(float valChange)
    {
        alphaVal = valChange;
        _img.color = new Color(_img.color.r, _img.color.g, _img.color.b, alphaVal);
    }

    #endregion
}
