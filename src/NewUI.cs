/*
 * Drives the social-reward buttons. Subscribe, Follow and LikeGame each open a page, store a
 * PlayerPrefs flag and refresh the DiscountPopup buttons, and three seconds later they send the
 * coin reward to GameConfigs2018.mee through SendMessage. SetBtnEnableStatus labels each entry in
 * allTxts with the matching socialAmountsLocal value, or hides its parent when needSocial is
 * false; it runs on Awake and OnDisable.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds.Api;

public class NewUI : MonoBehaviour
{
    public static NewUI Instance;

    //---ShowButton
    public static bool needSocial = true;
    //---Buttons Def

    public static string rated = "ratedNew";
    public static string liked = "liked";
    public static string unlocked = "unlocked";
    public static string followed = "followed";
    public static string subscribed = "subscribed";

    public Text[] allTxts;

    /// <summary>
    /// Indexed in parallel with allTxts, so it needs at least as many entries; the social actions
    /// use slot 0 for subscribe, 1 for like and 2 for follow.
    /// </summary>
    public List<int> socialAmountsLocal;

    void Awake()
    {
        Instance = this;

       
        if (socialAmountsLocal == null || socialAmountsLocal.Count == 0)
            Zenritro_Utils2018.jarToast("Pls change socialAmountsLocal in NewUI");

        HideNewAllUI();
    }


    void OnEnable()
    {
        Debug.Log("OnEnable");
    }

    void OnDisable()
    {
        SetBtnEnableStatus();
    }

    public void ShowBanner()
    { }

    public void HideBanner()
    { }

    public void HideNewAllUI()
    {
        HideBanner();
        SetBtnEnableStatus();
        Debug.Log("--HideNewAllUI");
    }

    public void Subscribe()
    {
        Application.OpenURL("https://www.youtube.com/user/examplechannel/feed");
        SetStatus(subscribed, true);
        StartCoroutine(BonusCash(socialAmountsLocal[0]));
        if (DiscountPopup.Instance != null)
            DiscountPopup.Instance.refreshButtons();
    }

    public void Follow()
    {
        Application.OpenURL("https://twitter.com/examplestudio");
        SetStatus(followed, true);
        StartCoroutine(BonusCash(socialAmountsLocal[2]));
        if (DiscountPopup.Instance != null)
            DiscountPopup.Instance.refreshButtons();
    }

    public void LikeGame()
    {
        Application.OpenURL("https://www.facebook.com/examplestudio/");
        SetStatus(liked, true);
        StartCoroutine(BonusCash(socialAmountsLocal[1]));
        if (DiscountPopup.Instance != null)
            DiscountPopup.Instance.refreshButtons();
    }

    public void SetStatus(string str, bool status)
    {
        // Stores the string "true" under the given key, for example "followed".
        PlayerPrefs.SetString(str, "true");
        SetBtnEnableStatus();
    }

    IEnumerator BonusCash(int amount)
    {
        // The reward is lost if this GameObject is deactivated or destroyed within these three
        // seconds, since that stops the coroutine.
        yield return new WaitForSeconds(3);
        AddCoins(amount);
    }

    void SetBtnEnableStatus()
    {
        Debug.Log("-->> Need Social" + needSocial);
        for (int i = 0; i < allTxts.Length; i++)
        {
            if (needSocial)
            {
                // If socialAmountsLocal[1] is 500, the second label reads "Get 500 Coins".
                allTxts[i].text = "Get " + socialAmountsLocal[i] + " Coins";
                allTxts[i].transform.parent.gameObject.SetActive(true);
            }
            else
            {
                allTxts[i].text = " For \nupdates";
                allTxts[i].transform.parent.gameObject.SetActive(false);

            }
        }
    }


    public void AddCoins(int addedcoins = 0)
    {
        // SendMessage calls AddCoinsCallBack by name on that object; Unity logs an error if
        // nothing there receives it.
        GameConfigs2018.mee.SendMessage("AddCoinsCallBack", addedcoins);
    }
}
