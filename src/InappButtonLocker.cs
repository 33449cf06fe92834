/*
 * Ties a purchase button to the inapp ID at zeroBasedIndex and disables the button once that
 * purchase is recorded. Start registers each configured instance in the static AllInappButtons
 * list, shows the stored price and either locks the button or hooks TaskOnClick. lockMyButton is
 * later called with a bought ID to lock the matching buttons. Discount buttons only get the click
 * hook.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class InappButtonLocker : MonoBehaviour
{
    /// <summary>
    /// Zero based index into the configured inapp IDs; the button locks when that ID is bought.
    /// </summary>
    public int zeroBasedIndex = -1;
    public bool isDiscount;
    /// <summary>
    /// Mark which button you wanna lock on purchase.!
    /// </summary>
    public Button thisButton;
    string myinappID = string.Empty;
    public Text priceText;
    public static List<InappButtonLocker> AllInappButtons = new List<InappButtonLocker>();
    private void Start()
    {
        // Discount buttons skip registration and the ID lookup, so they stay clickable and
        // lockMyButton never reaches them.
        if(isDiscount)
        {
            thisButton.onClick.AddListener(TaskOnClick);
            return;
        }
        else if (zeroBasedIndex <= -1 || thisButton == null  )
        {
            Zenritro_Utils2018.jarToast("Check InappButtonLocker inspector on=" + gameObject.name);
            return;
        }
        if (!AllInappButtons.Contains(this))
            AllInappButtons.Add(this);

        myinappID = GameConfigs2018.mee.inappIds_All[zeroBasedIndex];

        if (priceText != null)
            priceText.text = PlayerPrefs.GetString(myinappID, "BUY");

		Debug.Log("myInappID="+myinappID + " onButton=" + gameObject.name);

        // A purchase counts as done in Start only when both the ID plus "onetime" and the ID plus
        // "given" keys exist; for ID "x" that is "xonetime" and "xgiven".
        if (PlayerPrefs.HasKey(myinappID + "onetime") && PlayerPrefs.HasKey(myinappID + "given"))
        {
            thisButton.interactable = false;
            if (priceText != null)
                priceText.color = Color.grey;
            Debug.Log("Already Purchased At=" + zeroBasedIndex);
        }
        else
        {
            thisButton.onClick.AddListener(TaskOnClick);
        }
    }

    void TaskOnClick()
    {
        Debug.Log("BUY on =" + zeroBasedIndex + " button=" + gameObject.name);
        Zenritro_IABManager.mee.BUY(zeroBasedIndex);
    }

    public static void lockMyButton(string thisInAppBought)
    {
        for (int i = 0; i < AllInappButtons.Count; i++)
        {
			// Entries are not removed from the static list in this class, so Unity's null
			// comparison skips destroyed components here.
			if(AllInappButtons[i] != null && AllInappButtons[i].thisButton != null )
			{            
            if (AllInappButtons[i].priceText != null)
                AllInappButtons[i].priceText.text = PlayerPrefs.GetString(AllInappButtons[i].myinappID, "BUY");

            // Unlike Start, locking here needs only the "onetime" key, plus an exact match on the
            // bought ID; an instance with an empty ID never matches.
            if (PlayerPrefs.HasKey(AllInappButtons[i].myinappID + "onetime") && AllInappButtons[i].myinappID != string.Empty && AllInappButtons[i].myinappID == thisInAppBought)
            {
                AllInappButtons[i].thisButton.interactable = false;

                Debug.Log("Locked my Button=" + AllInappButtons[i].gameObject.name + " buttonName=" + AllInappButtons[i].thisButton.name);
            }
			}
			else
				Debug.Log("mee=" + AllInappButtons[i]);
        }
    }
}
