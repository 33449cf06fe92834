/*
 * Runs the in-level UI. It shows the task popup at start, routes every UI button through
 * OnButtonClick according to StaticVariables.mGameState, tracks damage and car hits reported by
 * other scripts, and opens the pause, level-complete, level-fail and double-reward panels. The
 * game state acts as a gate: each panel sets it, and a button name acts only in the state whose
 * case lists it. Progress comes in through GetTotalHitValueOfVehicle, UpdateDamageMeter and
 * OnHittingAI, and each hit checks the win condition. A result starts a delayed coroutine that
 * shows the panel and reports to ExternalInterfaceHandler.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using EVP;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIHandler : MonoBehaviour
{
    private void Awake()
    {
        UIHandler.Instance = this;
        StaticVariables.mGameState = eGameState.None;
        // Applies the saved on/off flag as the global volume for this scene.
        AudioListener.volume = StaticVariables.iSoundStatus;
    }

    private void OnEnable()
    {
        if (UIHandler.Instance == null)
        {
            UIHandler.Instance = this;
        }
    }

    private void OnDisable()
    {
        // Clears the static reference while this object is disabled, so callers that test Instance
        // skip it. OnEnable restores it only if the slot is empty.
        if (UIHandler.Instance)
        {
            UIHandler.Instance = null;
        }
    }

    private void Start()
    {
        StaticVariables.mGameState = eGameState.None;
        // Fades the full-screen image from opaque to clear shortly after the scene starts.
        Invoke("FadeOut", 0.15f);
        this.checkForSoundButtons();
        // Opens the task popup after 0.2 s. The popup sets the state to None at once, so gameplay
        // buttons do nothing until it is closed.
        StartCoroutine(this.ShowTaskPopUp(0.2f));
        if (LevelData.Instance && LevelData.Instance.isTimerLevel)
        {
            this.obj_Timer.SetActive(true);
        }
        if (LevelData.Instance)
            this.SetTargetMeter(LevelData.Instance._damageRequired);

        if (SoundsHandler.Instance) {
            SoundsHandler.Instance.OnChangeBGSound(eBGSoundSource.GamePlay);
        }

        ExternalInterfaceHandler.Instance.OnAdsRelatedCalls(eADS_STATE.GamePlay, StaticVariables.iCurrentLevel, null);
    }

    private void ShowInstruction()
    {
        StaticVariables.mGameState = eGameState.Help;
        this.obj_Instructions.SetActive(true);
        // The timer is shown during the help page on every level. Confirming the help hides it
        // again unless the level uses a timer.
        this.obj_Timer.SetActive(true);
    }

    public void OnButtonClick(string _btnName)
    {
        Debug.Log("STATE::" + StaticVariables.mGameState + "::::" + _btnName);

        // Every click plays the button sound, even when the name is ignored in the current state.
        if (SoundsHandler.Instance)
        {
            SoundsHandler.Instance.OnPlayEffect(eEffectSoundSource.Button);
        }

        // Names are compared exactly and only within the current state's case. A name that doesn't
        // match does nothing, so the task popup must send "OK" and the help page "Ok".
        switch (StaticVariables.mGameState)
        {
            case eGameState.GamePlay:
                if (_btnName == "Pause")
                {
                    this.OnPause();
                }
                return;
            case eGameState.Pause:
                if (_btnName == "Resume")
                {
                    this.OnResume();
                }
                else if (_btnName == "Retry")
                {
                    this.OnRetryPause();
                }
                else if (_btnName == "Sounds")
                {
                    this.OnSound();
                }
                else if (_btnName == "Home")
                {
                    this.OnHomePause();
                }
                else if (_btnName == "MoreGames")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.MoreGames, null);
                }
                return;
            case eGameState.LevelWin:
                if (_btnName == "Retry")
                {
                    this.OnRetry();
                }
                else if (_btnName == "Next")
                {
                    this.OnNext();
                }
                else if (_btnName == "Home")
                {
                    this.OnHome();
                }
                else if (_btnName == "MoreGames")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.MoreGames, null);
                }
                else if (_btnName == "Share")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.FBShare, null);
                }
                else if (_btnName == "Free500" || _btnName == "FreeCoins")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.CoinVideoAds, null);
                }
                else if (_btnName == "FreeGift" || _btnName=="Gift")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.GiftBox, null);
                }
                else if (_btnName == "UnlockCars")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.UnlockAllUpgrades, OnInAppSuccess);
                }
                return;
            case eGameState.LevelFailed:
                if (_btnName == "Retry")
                {
                    this.OnRetry();
                }
                else if (_btnName == "Home")
                {
                    this.OnHome();
                }
                else if (_btnName == "Free500" || _btnName == "FreeCoins")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.CoinVideoAds, null);
                }
                else if (_btnName == "FreeGift" || _btnName == "Gift")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.GiftBox, null);
                }
                else if (_btnName == "MoreGames")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.MoreGames, null);
                }
                else if (_btnName == "UnlockLevels")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.UnlockAllLevels, OnInAppSuccess);
                }
                return;
            case eGameState.Task:
                if (_btnName == "OK")
                {
                    this.CloseTask();
                }
                return;
            case eGameState.Help:
                if (_btnName == "Ok")
                {
                    // CloseTask checks this same key with HasKey, so the help page appears only
                    // until it has been confirmed once.
                    PlayerPrefs.SetInt("Instr_Game", 1);
                    StaticVariables.mGameState = eGameState.GamePlay;
                    this.obj_Instructions.SetActive(false);
                    if (LevelData.Instance && LevelData.Instance.isTimerLevel)
                    {
                        this.obj_Timer.SetActive(true);
                    }
                    else
                    {
                        this.obj_Timer.SetActive(false);
                    }
                }
                return;
            default:
                return;
        }
    }

    void UpdateCoinVal(int val)
    {
        this._RewardVal_Double.text = string.Empty + val;
    }
    public void OnInAppSuccess(eBUTTON_CALL_STATE mState)
    {
        switch (mState)
        {
            // Replaces the hit total with the ad manager's final reward and shows it, then submits
            // the saved coin total as a score.
            case eBUTTON_CALL_STATE.AdsState:
                CurrentHitVal = MyAdsManager.Instance._iFinalRewardInGame;
                _RewardVal.text = string.Empty + CurrentHitVal;
                ExternalInterfaceHandler.Instance.OnPGSRelatedCalls(eBUTTON_CALL_STATE.SubmitScore, StaticVariables.iTotalCoins);
                break;
            case eBUTTON_CALL_STATE.UnlockAllLevels:
                break;
            default:
                break;
        }
    }

    private void OnPause()
    {
        ExternalInterfaceHandler.Instance.OnAdsRelatedCalls(eADS_STATE.Pause, StaticVariables.iCurrentLevel, null);
        StaticVariables.mGameState = eGameState.Pause;
        this.obj_Pause.SetActive(true);
        // Stopping time also freezes WaitForSeconds and Invoke, because both run on scaled time.
        Time.timeScale = 0f;
    }

    private void OnResume()
    {
        this.obj_Pause.SetActive(false);
        StaticVariables.mGameState = eGameState.GamePlay;
        Time.timeScale = 1f;
    }

    private void OnRetryPause()
    {
        this.obj_Pause.SetActive(false);
        // Time must run again before the coroutine starts, or its WaitForSeconds would never
        // finish.
        Time.timeScale = 1f;
        StartCoroutine(this.ShowLevelFail(0.1f));
    }

    private void OnSound()
    {
        if (SoundsHandler.Instance) {
            SoundsHandler.Instance.ChangeSoundState();
        }
        // Refreshed at once: the pause menu has stopped time, so a delayed Invoke would never run.
        this.checkForSoundButtons();
    }

    private void checkForSoundButtons()
    {
        // When sound is muted (0), the "sound on" label is shown as the action to take, and the
        // reverse when sound is on.
        if (StaticVariables.iSoundStatus == 0)
        {
            this.txt_SoundOff.SetActive(false);
            this.txt_SoundOn.SetActive(true);
        }
        else
        {
            this.txt_SoundOn.SetActive(false);
            this.txt_SoundOff.SetActive(true);
        }
    }

    private void OnRetry()
    {
        StaticVariables.str_SceneToLoad = "UpgradePage";
        SceneManager.LoadScene("LoadingScene");
    }

    private void OnNext()
    {
        // Takes the same route as Retry but also flags that the levels page should open on
        // arrival.
        StaticVariables.isShowLevelsPage = true;
        StaticVariables.str_SceneToLoad = "UpgradePage";
        SceneManager.LoadScene("LoadingScene");
    }

    private void OnHome()
    {
        // Restores time first, because this can be reached after a pause has stopped it.
        Time.timeScale = 1f;
        StaticVariables.str_SceneToLoad = "UpgradePage";
        SceneManager.LoadScene("LoadingScene");
    }

    private void OnHomePause()
    {
        Time.timeScale = 1f;
        StaticVariables.str_SceneToLoad = "UpgradePage";
        SceneManager.LoadScene("LoadingScene");
    }

    public IEnumerator ShowTaskPopUp(float delay = 0f)
    {
        StaticVariables.mGameState = eGameState.None;
        yield return new WaitForSeconds(delay);
        this.obj_TaskPopUp.SetActive(true);
        this.obj_GameUI.SetActive(false);
        this.obj_HUD.SetActive(false);
        if (LevelData.Instance)
        {
            // Damage levels hide the car-hit counter and CarHit levels hide the damage target
            // marker. Combined keeps both.
            switch (LevelData.Instance.mLvlMode)
            {
                case eLEVELMODE.Damage:
                    this._carHitParent.SetActive(false);
                    break;
                case eLEVELMODE.CarHit:
                    this._TargetMeterParent.gameObject.SetActive(false);
                    break;
                case eLEVELMODE.Combined:
                    break;
                default:
                    break;
            }
        }
        if (LevelData.Instance) {
            this._TaskDes.text = string.Empty + LevelData.Instance._Ins;
            this.Img_Task.sprite = LevelData.Instance._InsImg;
        }
        UpdateCarTargetText();
        // Passes eGameState.Task to the entry animation; Task is the state in which OnButtonClick
        // handles this popup's OK.
        StartCoroutine(this.obj_TaskPopUp.GetComponent<PopUpAnimationHandler>().EntryAnimation(eGameState.Task, 0f));
    }

    private void CheckForLevelComplete()
    {
        // Runs only in GamePlay, so hits that arrive during popups, during a pause or after a
        // result never trigger a win.
        if (StaticVariables.mGameState != eGameState.GamePlay)
        {
            return;
        }
        // CarHit wins when the hit count reaches iTrashCarCount, Damage wins when the damage
        // fraction reaches _damageRequired, and Combined needs both. For example, 5 of 5 cars hit
        // with 0.7 damage against a 0.6 target is a win.
        if (LevelData.Instance.mLvlMode == eLEVELMODE.CarHit)
        {
            if (LevelData.Instance.iTrashCarCount <= this.totalAIHit)
            {
                this.CallLevelComplete();
            }
        }
        else if (LevelData.Instance.mLvlMode == eLEVELMODE.Damage)
        {
            if (this._damagedVal >= LevelData.Instance._damageRequired)
            {
                this.CallLevelComplete();
            }
        }
        else if (LevelData.Instance.mLvlMode == eLEVELMODE.Combined && LevelData.Instance.iTrashCarCount <= this.totalAIHit && this._damagedVal >= LevelData.Instance._damageRequired)
        {
            this.CallLevelComplete();
        }
    }

    private void CallLevelComplete()
    {
        if (this._InputScr == null)
        {
            // Looked up on first use and cached. If no VehicleStandardInput exists, no win is
            // shown.
            this._InputScr = FindObjectOfType<VehicleStandardInput>();
        }
        // isTouchEnable also works as a once-only guard. The first call turns it off and sets the
        // state to None, so later calls in the same level do nothing.
        if (this._InputScr != null && this._InputScr.isTouchEnable)
        {
            this._InputScr.isTouchEnable = false;
            StaticVariables.mGameState = eGameState.None;
            if (LevelData.Instance.isTimerLevel)
            {
                // On timer levels, raising drag slows the vehicle while the panel waits.
                this._InputScr.GetComponent<Rigidbody>().drag = 5f;
            }
            // At normal speed the panel waits 4 s. Any other time scale shortens the wait to 0.5
            // s.
            if (Time.timeScale == 1f)
            {
                StartCoroutine(UIHandler.Instance.ShowLevelComplete(4f));
                return;
            }
            StartCoroutine(UIHandler.Instance.ShowLevelComplete(0.5f));
        }
    }

    private void CloseTask()
    {
        this.obj_TaskPopUp.SetActive(false);
        this.obj_GameUI.SetActive(true);
        this.obj_HUD.SetActive(true);
        if (!PlayerPrefs.HasKey("Instr_Game"))
        {
            // On the first run the help page opens and sets the state to Help instead of GamePlay.
            this.ShowInstruction();
            return;
        }
        StaticVariables.mGameState = eGameState.GamePlay;
    }

    public void SetTargetMeter(float percentageTarget)
    {
        // Treats the bar's anchored x as its centre, so x minus half the width is its left edge.
        // With x = 0, width 400 and a target of 0.6, the marker goes to -200 + 240 = 40.
        float barLeft = this._TargetMeterBar.anchoredPosition.x - this._TargetMeterBar.rect.width / 2f;
        float barWidth = this._TargetMeterBar.rect.width;
        float targetX = barLeft + barWidth * percentageTarget;
        Debug.Log("Target: " + targetX);
        this._TargetMeter.anchoredPosition = new Vector2(targetX, this._TargetMeter.anchoredPosition.y);
    }

    private void UpdateCarTargetText()
    {
        this.txt_CarHitTarget.text = string.Empty + this.totalAIHit + "/" + LevelData.Instance.iTrashCarCount;
    }

    public void OnHittingAI()
    {
        if (LevelData.Instance.mLvlMode == eLEVELMODE.Damage)
        {
            // Damage levels ignore car hits entirely, so their counter stays at 0.
            return;
        }
        this.totalAIHit++;
        this.UpdateCarTargetText();
        this.CheckForLevelComplete();
    }

    public void GetTotalHitValueOfVehicle(int val)
    {
        // Each vehicle adds its own maximum. This must run for every vehicle before damage is
        // reported, because the damage fraction divides by this sum.
        this.totalHitVal += val;
    }

    public void UpdateDamageMeter(int HitVal)
    {
        this.CurrentHitVal += HitVal;
        // Float division gives the share of all hit value dealt so far: 120 of 500 gives 0.24,
        // which fills a quarter of the meter. If no total has been registered, the result is
        // infinity or NaN.
        this._damagedVal = this.CurrentHitVal * 1f / this.totalHitVal;
        this._DamageMeter.fillAmount = this._damagedVal;
        UpdateTargetAnimation(HitVal);
        this.CheckForLevelComplete();
    }
    private void Update() {
        // Re-arms the floating score two seconds after the last one. Scaled deltaTime means the
        // wait pauses along with the game.
        if (!isShowAnimation) {
            _fTimer += Time.deltaTime;
            if (_fTimer > 2) {
                _fTimer = 0;
                isShowAnimation = true;
            }
        }
    }
    void UpdateTargetAnimation(int val) {
        // A floating number appears only for hits worth 25 or more during GamePlay, and at most
        // once every two seconds.
        if (!isShowAnimation || val < 25)
            return;

        if (StaticVariables.mGameState != eGameState.GamePlay)
        {
            return;
        }
        isShowAnimation = false;
        
        GameObject _Mp = Instantiate(obj_Scoreanimation, Vector3.zero, Quaternion.identity) as GameObject;
        _Mp.transform.parent = this.transform;
        // Placed at a random offset of up to 20 units from this object's centre.
        _Mp.transform.localPosition = UnityEngine.Random.insideUnitSphere * 20;
        _Mp.transform.rotation = Quaternion.identity;
        _Mp.SetActive(true);
        _Mp.GetComponent<Text>().text = "" + val;
    }

    public void CheckForLevelFail()
    {
        if (StaticVariables.mGameState != eGameState.GamePlay)
        {
            return;
        }
        // Compares only the damage fraction, even on CarHit levels, and fails only while it is
        // below the target.
        if (this._damagedVal < LevelData.Instance._damageRequired)
        {
            StartCoroutine(this.ShowLevelFail(1f));
        }
    }

    public IEnumerator ShowLevelComplete(float delay = 0f)
    {
        yield return new WaitForSeconds(delay);

        // The reward is half the hit total, rounded up: 37 gives 19. It is stored on
        // GameConfigs2018, not added to the coins here.
        GameConfigs2018.rewardForThisLevel =  Mathf.CeilToInt(CurrentHitVal * 0.5f);
        yield return new WaitForSeconds(0.1f);
        ExternalInterfaceHandler.Instance.OnAdsRelatedCalls(eADS_STATE.LevelComplete, StaticVariables.iCurrentLevel, OnInAppSuccess);

        Time.timeScale = 1f;
        
        if (SoundsHandler.Instance) {
            SoundsHandler.Instance.OnPlayEffect(eEffectSoundSource.LevelComplete);
        }

        // Unlocks the next level only when the player has just beaten the highest unlocked level
        // and it is below iTotalLevels, so replaying earlier levels never unlocks anything.
        if (StaticVariables.iCurrentLevel == StaticVariables.iUnlockLevels && StaticVariables.iUnlockLevels < StaticVariables.iTotalLevels)
        {
            StaticVariables.iUnlockLevels++;
        }
        this.obj_LevelComplete.SetActive(true);
        this.obj_GameUI.SetActive(false);
        this.obj_HUD.SetActive(false);
        // Shows the percentage of all hit value dealt: 120 of 500 shows 24 %.
        _damageVal.text = string.Empty + Mathf.CeilToInt(CurrentHitVal / (totalHitVal * 1f) * 100) + " %";

        _RewardVal.text = string.Empty + CurrentHitVal;
        StartCoroutine(this.obj_LevelComplete.GetComponent<PopUpAnimationHandler>().EntryAnimation(eGameState.LevelWin, 0f));
    }
    public IEnumerator ShowDoubleReward(float delay = 0f)
    {
        yield return new WaitForSeconds(delay);
        Time.timeScale = 1f;
        this.obj_DoubleReward.SetActive(true);
        this.obj_GameUI.SetActive(false);
        this.obj_HUD.SetActive(false);
        _RewardVal_Double.text = string.Empty + CurrentHitVal;
        StartCoroutine(this.obj_DoubleReward.GetComponent<PopUpAnimationHandler>().EntryAnimation(eGameState.DoubleRewards, 0f));
    }

    public IEnumerator CloseDoubleRewards(float delay = 0f)
    {
        yield return new WaitForSeconds(delay);

        this.obj_DoubleReward.SetActive(false);
        // Returning to LevelWin makes the level-complete buttons work again in OnButtonClick.
        StaticVariables.mGameState = eGameState.LevelWin;
    }
    public IEnumerator ShowLevelFail(float delay = 0f)
    {
        // Set before the delay, so the win check and any later clicks see the failure at once.
        StaticVariables.mGameState = eGameState.LevelFailed;
        yield return new WaitForSeconds(delay);
        
        if (SoundsHandler.Instance) {
            SoundsHandler.Instance.OnPlayEffect(eEffectSoundSource.LevelFail);
        }

        this.obj_LevelFail.SetActive(true);
        this.obj_GameUI.SetActive(false);
        this.obj_HUD.SetActive(false);
        // Half the hit total, rounded up, is added to the saved coins straight away: 37 gives 19.
        int val = Mathf.CeilToInt(CurrentHitVal * 0.5f);

        _damageVal_LF.text = string.Empty + Mathf.CeilToInt(CurrentHitVal / (totalHitVal * 1f) *100) +" %";

        _RewardVal_LF.text = string.Empty + val;
        StaticVariables.iTotalCoins += val;
        StartCoroutine(this.obj_LevelFail.GetComponent<PopUpAnimationHandler>().EntryAnimation(eGameState.LevelFailed, 0f));
        ExternalInterfaceHandler.Instance.OnAdsRelatedCalls(eADS_STATE.LevelFailed, StaticVariables.iCurrentLevel , null);
    }

    public void FadeIn()
    {
        // Fades run from the current alpha, so a fade started midway carries on smoothly. iTween
        // calls OnValueChange by name on each step.
        iTween.ValueTo(gameObject, iTween.Hash(
                                          "from", this.alphaVal,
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
                                          "from", this.alphaVal,
                                          "to", 0f,
                                          "time", 0.25f,
                                          "easetype", iTween.EaseType.linear,
                                          "onupdate", "OnValueChange",
                                          "onupdatetarget", gameObject
                                          ));
    }

    public void OnValueChange(float valChange)
    {
        this.alphaVal = valChange;
        // Only the alpha changes; the image keeps its colour.
        this._img.color = new Color(this._img.color.r, this._img.color.g, this._img.color.b, this.alphaVal);
    }

    public static UIHandler Instance;

    public GameObject obj_Pause;

    public GameObject obj_LevelComplete;

    public GameObject obj_DoubleReward;

    public GameObject obj_LevelFail;

    public GameObject obj_Instructions;

    public GameObject obj_GameUI;

    public GameObject obj_HUD;

    public GameObject obj_TaskPopUp;

    public GameObject txt_SoundOn;

    public GameObject txt_SoundOff;

    [Header("TASK")]
    public Text _TaskDes;

    public Image Img_Task;

    public GameObject obj_Timer;

    [Header("HUD")]
    public Image _DamageMeter;

    public RectTransform _TargetMeter;

    public RectTransform _TargetMeterParent;

    public RectTransform _TargetMeterBar;

    /// <summary>
    /// Found lazily in CallLevelComplete.
    /// </summary>
    private VehicleStandardInput _InputScr;

    public Text txt_CarHitTarget;

    public GameObject _carHitParent;

    private int totalAIHit;

    /// <summary>
    /// The sum of every vehicle's hit value, used as the denominator for damage.
    /// </summary>
    private int totalHitVal;

    /// <summary>
    /// The hit value dealt so far. OnInAppSuccess also overwrites it with the ad reward.
    /// </summary>
    private int CurrentHitVal;

    private float _damagedVal;

    public GameObject obj_Scoreanimation;
    private float _fTimer = 0;
    bool isShowAnimation = true;

    [Header("LEVEL COMPLETE")]
    public Text _damageVal;

    public Text _RewardVal;


    [Header("Double Rewards")]
    public Text _RewardVal_Double;

    [Header("LEVEL FAIL")]
    public Text _damageVal_LF;

    public Text _RewardVal_LF;

    [Header("FADE ::")]
    public Image _img;

    /// <summary>
    /// Starts at 1 to match the opaque image that FadeOut clears when the scene starts.
    /// </summary>
    private float alphaVal = 1f;
}
