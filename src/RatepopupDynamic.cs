/*
 * Runs a star-rating popup. OnEnable hides every star and both buttons, and Checkstarcount shows
 * the first number stars, then offers the store button for four or more stars or the thank-you
 * button otherwise. Both closing paths store "rated" and destroy the popup.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class RatepopupDynamic : MonoBehaviour
{
    public Text _Assigntext;
    public GameObject Set;
    public GameObject Thankyoubtn;
    public GameObject Ratebtn;
    public Image[] _Allstars;

    public static RatepopupDynamic mee;

    Color col;
    void Awake()
    {
        mee = this;
    }
    void OnEnable()
    {
        Thankyoubtn.SetActive(false);
        Ratebtn.SetActive(false);
        for (int i = 0; i < _Allstars.Length; i++)
        {
            _Allstars[i].gameObject.SetActive(false);
        }
    }

    public void Rateclicked()
    {
        Application.OpenURL("market://details?id=" + Application.bundleIdentifier);
        Closebtnclicked();
    }

    public void Closebtnclicked()
    {
        // This writes the "rated" key, which differs from the "ratedNew" key in NewUI.rated.
        PlayerPrefs.SetString("rated", "true");
        Destroy(gameObject);
    }


    public void Checkstarcount(int number)
    {
        for (int i = 0; i < _Allstars.Length; i++)
        {
            _Allstars[i].gameObject.SetActive(false);
            // With five stars, number 3 shows indices 0 to 2; any value above the array length
            // shows all of them, and zero or less shows none.
            if (i < number)
            {
                _Allstars[i].gameObject.SetActive(true);
            }
        }
        Thankyoubtn.SetActive(false);
        Ratebtn.SetActive(false);
        if (number >= 4)
        {
            Ratebtn.SetActive(true);
        }
        else
        {
            Thankyoubtn.SetActive(true);
        }

    }
}
