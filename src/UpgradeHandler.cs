/*
 * Runs the vehicle upgrade screen: it browses cars by a 1-based index, shows each car's locked or
 * unlocked state from a per-character unlock string, spends coins, and routes named button presses
 * to in-app calls or scene loads. Awake and Start read the shared StaticVariables, and ShowUpgrade
 * puts the state into Upgrades so that OnButtonClick starts routing. Purchase results come back
 * through OnInAppReturn, which rewrites the unlock data and hides store buttons through
 * SetUnlockButtonVisibility. Switching cars lowers the rotation object, swaps the model at the
 * bottom through the UpdateCar callback, then raises it again, with touch blocked the whole time.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;

public class UpgradeHandler : MonoBehaviour
{
    #region Declaration

    /// <summary>
    /// Awake sets this and OnDisable clears it. OnEnable restores it only when it is null, so an
    /// instance that is already set is not replaced.
    /// </summary>
    public static UpgradeHandler Instance;
    /// <summary>
    /// Set false while the car-swap tweens run, and cleared by RotationComplete. While it is false,
    /// OnButtonClick drops every press.
    /// </summary>
    bool isTouchEnabled = true;
    /// <summary>
    /// Current alpha of the fade image and the start value for the next fade, so a fade that begins
    /// mid-way carries on from the visible alpha. It starts at 1, so the FadeOut in Awake runs from
    /// 1 to 0.
    /// </summary>
    float alphaVal = 1;
    bool isPopUpShown = false;
    #region Headers

    public GameObject _Title;
    public GameObject obj_buy;
    public GameObject obj_share;
    public Text txt_Buycoin;
    /// <summary>
    /// 1-based car index, kept within 1..iTotalUpgrades by OnNextClick and OnPrevClick. Each array
    /// and string lookup subtracts 1, so vehicle 3 reads obj_cars[2], _BuyCost[2] and character 2
    /// of the unlock string.
    /// </summary>
    int selectedVehicle;

    public GameObject obj_Next;
    public GameObject obj_Prev;
    public GameObject[] obj_camPos;
    public GameObject[] obj_cars;
    public GameObject obj_camera;
    public GameObject obj_RotationObj;
    public GameObject UpgradesPopUP;

    public GameObject obj_PlusButton;
    public GameObject obj_WatchEarn;
    public GameObject obj_Gift;
    public GameObject obj_Back;

    [Header("PAGES :")]
    public GameObject obj_Upgrades;
    public GameObject obj_Store;

    [Header("STORE BUTTONS:")]
    public GameObject btn_UnlockLevels_Store;
    public GameObject btn_UnlockVehicles_Store;
    public GameObject btn_UnlockAll;
    public GameObject btn_NoAds;

    public GameObject btn_UnlockVehicles_Upgrade;
    [Header("FADE ::")]
    public Image _img;

    #endregion
    #endregion

    /// <summary>
    /// Setting the state to None means OnButtonClick routes nothing until ShowUpgrade in Start sets
    /// it to Upgrades.
    /// </summary>
    private void Awake()
    {
        Instance = this;
        StaticVariables.mGameState = eGameState.None;
        FadeOut();

        AudioListener.volume = StaticVariables.iSoundStatus;
    }
    #region Privates

    private void OnEnable()
    {
        if (Instance == null)
            Instance = this;
    }

    private void OnDisable()
    {
        if (Instance)
            Instance = null;
    }
    /// <summary>
    /// SetUnlockButtonVisibility runs while the state is still None, so it skips its UpdateCar
    /// call. The car is drawn afterwards by ShowUpgrade, once selectedVehicle has been loaded.
    /// </summary>
    void Start()
    {
        SetUnlockButtonVisibility();
        selectedVehicle = StaticVariables.iCurrentUpgrades;
        ShowUpgrade();
        if (SoundsHandler.Instance)
            SoundsHandler.Instance.OnChangeBGSound(eBGSoundSource.Menu);

        // The unlock-all offer opens on its own only when not all vehicles are unlocked and the
        // unlocked-level count is exactly 3 or 6 with no PlayerPrefs key for that count. Writing
        // the key makes each of those two counts trigger the offer only once.
        if (StaticVariables.strUnlockedUpgrades != StaticVariables.strUnlockedUpgradesRef && ((!PlayerPrefs.HasKey("Show_US_InApp_3") && StaticVariables.iUnlockLevels == 3) || (!PlayerPrefs.HasKey("Show_US_InApp_6") && StaticVariables.iUnlockLevels == 6)))
        {
            if (StaticVariables.iUnlockLevels == 3)
                PlayerPrefs.SetInt("Show_US_InApp_3", 1);
            if (StaticVariables.iUnlockLevels == 6)
                PlayerPrefs.SetInt("Show_US_InApp_6", 1);
            ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.UnlockAllUpgrades, OnInAppReturn);
        }
        else
        {
            // When the offer is not shown, visits are counted instead. On the third visit with
            // vehicles still locked, the popup opens and the count restarts at 0.
            StaticVariables.iShowUpgradesPopUP++;
            if (StaticVariables.iShowUpgradesPopUP == 3 && StaticVariables.strUnlockedUpgrades != StaticVariables.strUnlockedUpgradesRef)
            {
                StaticVariables.iShowUpgradesPopUP = 0;
                UpgradesPopUP.SetActive(true);
            }
        }
    }
    #endregion
    #region onClicks
    /// <summary>
    /// The same name can act differently depending on StaticVariables.mGameState: "Back" closes the
    /// store in Store but leaves for the menu in Upgrades. In any other state, including None
    /// during transitions, only the button sound plays. A name that its state does not know does
    /// nothing.
    /// </summary>
    public void OnButtonClick(string _btnName)
    {
        if (!isTouchEnabled)
            return;
        if (SoundsHandler.Instance)
            SoundsHandler.Instance.OnPlayEffect(eEffectSoundSource.Button);
        switch (StaticVariables.mGameState)
        {
            case eGameState.Store:
                {
                    if (_btnName == "Levels")
                    {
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
                        // A null callback means OnInAppReturn is not called back for these
                        // actions.
                        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.CoinVideoAds, null);
                    }
                    else if (_btnName == "MoreGames")
                    {
                        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.MoreGames, null);
                    }
                    else if (_btnName == "Back")
                    {
                        // The state goes back to Upgrades at once, before the 0.15 s close delay
                        // has run.
                        StaticVariables.mGameState = eGameState.Upgrades;
                        StartCoroutine(CloseStorePage(0.15f));
                    }
                    else if (_btnName == "FreeGift")
                    {
                        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.GiftBox, null);

                    }
                    break;
                }
            case eGameState.Upgrades:
                {
                    if (_btnName == "Back")
                    {
                        // With the state at None, no further press is routed during the fade. The
                        // 0.25 s Invoke delay matches the fade time.
                        StaticVariables.mGameState = eGameState.None;
                        FadeIn();
                        Invoke("MoveToMenu", 0.25f);
                    }
                    else if (_btnName == "UnlockVehicles")
                    {
                        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.UnlockAllUpgrades, OnInAppReturn);
                    }
                    else if (_btnName == "Play")
                    {
                        Debug.Log("sELECTED ::" + selectedVehicle);
                        // A character of "1" means the car is unlocked. Example: with unlock
                        // string "110" and selectedVehicle 3, the character is "0", so the press
                        // is sent on as UnlockVehicles. That recursive call still sees the state
                        // Upgrades and reaches the purchase branch.
                        if (StaticVariables.strUnlockedUpgrades.Substring(selectedVehicle - 1, 1) == "1")
                        {
                            StaticVariables.mGameState = eGameState.None;
                            FadeIn();
                            Invoke("MoveToLevelSelection", 0.25f);
                        }
                        else
                        {
                            OnButtonClick("UnlockVehicles");
                        }
                    }
                    else if (_btnName == "Buy")
                    {
                        OnBuyClick();
                    }
                    else if (_btnName == "Share")
                    {
                        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.YouTubeSubscribe, null);
                        // OnShareSuccess runs one second later whatever the external call did, and
                        // it unlocks whichever car is selected at that moment.
                        Invoke("OnShareSuccess", 1);
                    }
                    else if (_btnName == "Next")
                    {
                        OnNextClick();
                    }
                    else if (_btnName == "Prev")
                    {
                        OnPrevClick();
                    }
                    else if (_btnName == "Shop")
                    {
                        // The state stays None through the delay and the store setup, so presses
                        // are ignored. The store's PopUpAnimationHandler is given eGameState.Store
                        // when its entry animation starts.
                        StaticVariables.mGameState = eGameState.None;
                        StartCoroutine(ShowStorePage(0.25f));
                    }
                    else if (_btnName == "Close")
                    {
                        UpgradesPopUP.SetActive(false);
                    }
                    break;
                }
        }
    }
    #endregion
    #region Movements
    /// <summary>
    /// MoveToMenu and MoveToLevelSelection differ only in isShowLevelsPage. Both pass MenuScene to
    /// the loading scene through str_SceneToLoad.
    /// </summary>
    void MoveToMenu()
    {
        StaticVariables.isShowLevelsPage = false;
        StaticVariables.str_SceneToLoad = "MenuScene";
        SceneManager.LoadScene("LoadingScene");
    }

    void MoveToLevelSelection()
    {
        StaticVariables.isShowLevelsPage = true;
        StaticVariables.str_SceneToLoad = "MenuScene";
        SceneManager.LoadScene("LoadingScene");
    }
    void MoveToGamePlay()
    {
        StaticVariables.str_SceneToLoad = StaticVariables.str_LoadedSceneToLoad;
        SceneManager.LoadScene("LoadingScene");
    }
    #endregion

    #region NextPrev
    /// <summary>
    /// Example: with iTotalUpgrades 5 and selectedVehicle 5, the guard returns, so no tween, sound
    /// or index change happens.
    /// </summary>
    void OnNextClick()
    {
        if (selectedVehicle >= StaticVariables.iTotalUpgrades)
            return;
        selectedVehicle++;
        CheckForNextPrevVisibility();
        SetSelectedVehicleState();
        if (SoundsHandler.Instance)
            SoundsHandler.Instance.OnPlayEffect(eEffectSoundSource.Carchange);
    }

    void OnPrevClick()
    {
        // Index 1 is the first car, so going below it is blocked.
        if (selectedVehicle <= 1)
            return;
        selectedVehicle--;
        CheckForNextPrevVisibility();
        SetSelectedVehicleState();
        if (SoundsHandler.Instance)
            SoundsHandler.Instance.OnPlayEffect(eEffectSoundSource.Carchange);
    }

    void ShowUpgrade()
    {
        StaticVariables.mGameState = eGameState.Upgrades;
        SetBackButtonState(true);
        SetPlusButtonState(true);
        SetFree500ButtonState(false);
        SetGiftButtonState(false);
        UpdateCar();
        CheckForNextPrevVisibility();
    }

    /// <summary>
    /// The first-car case is checked before the last-car case, so with only one upgrade, Next is
    /// shown.
    /// </summary>
    void CheckForNextPrevVisibility()
    {
        if (selectedVehicle == 1)
        {
            obj_Next.SetActive(true);
            obj_Prev.SetActive(false);
        }
        else if (selectedVehicle == StaticVariables.iTotalUpgrades)
        {
            obj_Prev.SetActive(true);
            obj_Next.SetActive(false);
        }
        else
        {
            obj_Next.SetActive(true);
            obj_Prev.SetActive(true);
        }
    }

    /// <summary>
    /// The first tween lowers the object to local y -4 over 0.5 s and then calls UpdateCar to swap
    /// the model out of view. The second tween waits 0.55 s, so it starts only after the swap, and
    /// raises the object back to y 0. RotationComplete then turns touch back on.
    /// </summary>
    void SetSelectedVehicleState()
    {
        iTween.MoveTo(obj_RotationObj, iTween.Hash("y", -4, "time", 0.5f,
                       "islocal", true, "easetype", iTween.EaseType.linear, "oncomplete",
                       "UpdateCar", "oncompletetarget", this.gameObject));
        isTouchEnabled = false;
        iTween.MoveTo(obj_RotationObj, iTween.Hash("y", 0, "time", 0.5f,
                        "islocal", true, "easetype", iTween.EaseType.linear,
                        "delay", 0.55f, "oncomplete", "RotationComplete", "oncompletetarget", this.gameObject));
    }
    void RotationComplete()
    {
        isTouchEnabled = true;
    }

    /// <summary>
    /// Every car is hidden before the selected one is shown, so at most one stays active. An
    /// unlocked car is saved as iCurrentUpgrades. A locked vehicle 2 is offered through the share
    /// button. Any other locked car shows Buy with its price from _BuyCost.
    /// </summary>
    void UpdateCar()
    {
        obj_buy.SetActive(false);
        obj_share.SetActive(false);
        foreach (var item in obj_cars)
        {
            item.SetActive(false);
        }

        obj_cars[selectedVehicle - 1].SetActive(true);
        if (StaticVariables.strUnlockedUpgrades.Substring(selectedVehicle - 1, 1) == "1")
        {
            StaticVariables.iCurrentUpgrades = selectedVehicle;
        }
        else if (selectedVehicle == 2)
        {
            obj_share.SetActive(true);
        }
        else
        {
            obj_buy.SetActive(true);
            txt_Buycoin.text = "" + StaticVariables._BuyCost[selectedVehicle - 1];
        }

    }
    /// <summary>
    /// Example: with 1200 coins and a cost of 1000, 200 coins remain, the car's character becomes
    /// '1', and UpdateCar redraws it as unlocked. If coins run short, the unlock-vehicles purchase
    /// opens instead.
    /// </summary>
    void OnBuyClick()
    {
        if (StaticVariables.iTotalCoins >= StaticVariables._BuyCost[selectedVehicle - 1])
        {
            StaticVariables.iTotalCoins -= StaticVariables._BuyCost[selectedVehicle - 1];
            char[] _CharArry = StaticVariables.strUnlockedUpgrades.ToCharArray();
            _CharArry[selectedVehicle - 1] = '1';
            StaticVariables.strUnlockedUpgrades = "" + new string(_CharArry);
            ExternalInterfaceHandler.Instance.ShowToastMsg("Congratulations !, Selected Car is Unlocked Successfully..!!");
            UpdateCar();
        }
        else
            OnButtonClick("UnlockVehicles");
    }

    void OnShareSuccess()
    {
        // Builds the string again one character at a time, with the selected car's position set to
        // '1'. All other characters stay as they were.
        char[] _CharArry = StaticVariables.strUnlockedUpgrades.ToCharArray();
        _CharArry[selectedVehicle - 1] = '1';
        StaticVariables.strUnlockedUpgrades = "";
        foreach (var item in _CharArry)
        {
            StaticVariables.strUnlockedUpgrades += item;
        }
        ExternalInterfaceHandler.Instance.ShowToastMsg("Congratulations !, Selected Car is Unlocked Successfully..!!");
        UpdateCar();
    }
    #endregion
    #region Buttons

    void SetPlusButtonState(bool Visibility)
    {
        obj_PlusButton.SetActive(Visibility);
        // The parent of the plus button must carry a ButtonClickAnimation. Its animation is
        // switched on and off together with the button's visibility.
        obj_PlusButton.transform.parent.GetComponent<ButtonClickAnimation>().enabled = Visibility;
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

    #endregion

    #region Animation
    /// <summary>
    /// The delay lets the button feedback finish before the title and the side buttons are swapped
    /// for the store page.
    /// </summary>
    IEnumerator ShowStorePage(float delay = 0)
    {
        yield return new WaitForSeconds(delay);
        _Title.SetActive(false);
        StaticVariables.mGameState = eGameState.None;
        SetPlusButtonState(false);
        SetFree500ButtonState(false);
        SetGiftButtonState(false);
        SetBackButtonState(true);
        obj_Store.SetActive(true);

        StartCoroutine(obj_Store.GetComponent<PopUpAnimationHandler>().EntryAnimation(eGameState.Store, 0f));

    }
    /// <summary>
    /// The caller has already set the state back to Upgrades. This restores the title and plus
    /// button, then plays the store's exit animation.
    /// </summary>
    IEnumerator CloseStorePage(float delay = 0)
    {
        yield return new WaitForSeconds(delay);
        _Title.SetActive(true);
        SetPlusButtonState(true);
        StartCoroutine(obj_Store.GetComponent<PopUpAnimationHandler>().ExitAnimation());
    }


    /// <summary>
    /// Buttons are only ever hidden here, never shown again. Vehicles count as all unlocked when
    /// the unlock string equals strUnlockedUpgradesRef. Levels count as all unlocked when
    /// iUnlockLevels reaches iTotalLevels.
    /// </summary>
    void SetUnlockButtonVisibility()
    {
        bool isAllLevelsUnlocked = false;
        bool isAllVehiclesUnlocked = false;
        if (StaticVariables.strUnlockedUpgrades == StaticVariables.strUnlockedUpgradesRef)
            isAllVehiclesUnlocked = true;
        if (StaticVariables.iUnlockLevels == StaticVariables.iTotalLevels)
            isAllLevelsUnlocked = true;

        // A true status for NoAds hides the no-ads button.
        if (ExternalInterfaceHandler.Instance.getSocialButtonStatus(eBUTTON_CALL_STATE.NoAds))
        {
            btn_NoAds.SetActive(false);
        }

        if (isAllLevelsUnlocked)
            btn_UnlockLevels_Store.SetActive(false);
        if (isAllVehiclesUnlocked)
        {
            btn_UnlockVehicles_Store.SetActive(false);
            btn_UnlockVehicles_Upgrade.SetActive(false);
            // The car is redrawn only while the upgrade page is active, so the Buy or Share button
            // drops away after a purchase. At Start the state is None, so this is skipped.
            if (StaticVariables.mGameState == eGameState.Upgrades)
                UpdateCar();
            if (UpgradesPopUP.activeInHierarchy)
                UpgradesPopUP.SetActive(false);
        }
        if (isAllLevelsUnlocked && isAllVehiclesUnlocked)
            btn_UnlockAll.SetActive(false);
    }
    #endregion
    #region Interface

    /// <summary>
    /// Discount and UnlockAllUpgrades have the same effect here. Each handled case then refreshes
    /// the visible buttons, and other states are ignored.
    /// </summary>
    public void OnInAppReturn(eBUTTON_CALL_STATE mState)
    {
        switch (mState)
        {
            case eBUTTON_CALL_STATE.Discount:
                {
                    StaticVariables.strUnlockedUpgrades = StaticVariables.strUnlockedUpgradesRef;
                    SetUnlockButtonVisibility();
                    break;
                }
            case eBUTTON_CALL_STATE.NoAds:
                {
                    SetUnlockButtonVisibility();
                    break;
                }

            case eBUTTON_CALL_STATE.UnlockAllUpgrades:
                {
                    StaticVariables.strUnlockedUpgrades = StaticVariables.strUnlockedUpgradesRef;
                    SetUnlockButtonVisibility();
                    break;
                }
            case eBUTTON_CALL_STATE.UnlockAllLevels:
                {
                    StaticVariables.iUnlockLevels = StaticVariables.iTotalLevels;
                    SetUnlockButtonVisibility();
                    break;
                }
            case eBUTTON_CALL_STATE.UnlockAllLevelsAndUpgrades:
                {
                    StaticVariables.iUnlockLevels = StaticVariables.iTotalLevels;
                    StaticVariables.strUnlockedUpgrades = StaticVariables.strUnlockedUpgradesRef;
                    SetUnlockButtonVisibility();
                    break;
                }
        }
    }

    #endregion
    #region Fade
    public void FadeIn()
    {
        // Both fades tween from the current alpha and call OnValueChange by name on each update.
        // FadeIn ends fully opaque and FadeOut ends fully clear.
        iTween.ValueTo(this.gameObject, iTween.Hash("from", alphaVal, "to", 1f, "time", 0.25f,
                   "easetype", iTween.EaseType.linear, "onupdate",
                   "OnValueChange", "onupdatetarget", this.gameObject));
    }

    public void FadeOut()
    {
        iTween.ValueTo(this.gameObject, iTween.Hash("from", alphaVal, "to", 0f, "time", 0.25f,
                   "easetype", iTween.EaseType.linear, "onupdate",
                   "OnValueChange", "onupdatetarget", this.gameObject));
    }
    public void OnValueChange(float valChange)
    {
        alphaVal = valChange;
        // Only the alpha changes. The red, green and blue values are taken from the image's
        // current color.
        _img.color = new Color(_img.color.r, _img.color.g, _img.color.b, alphaVal);
    }
    #endregion
}
