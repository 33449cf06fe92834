/*
 * Manages a feedback popup panel that hides itself in Awake, is shown with a headline and
 * description through Open, and is hidden again by Close or by FeedBackNow, which logs the typed
 * feedback text.
 */
using UnityEngine;
using UnityEngine.UI;

public class FeedBackPopup : MonoBehaviour {
    public Text HeadLine;
    public Text Description;
    public Text feedBackText;
    public Button[] Buttons;

    #region static variables / Properties

    static FeedBackPopup _instance;

    public static FeedBackPopup Instance
    {
        get
        {
            if (_instance == null)
            {
                // Awake caches the instance before hiding the panel, because FindObjectOfType by
                // default skips inactive objects.
                _instance = FindObjectOfType<FeedBackPopup>();
            }

            return _instance;
        }
    }
    #endregion

    #region unity Functions
    void Awake()
    {
        _instance = this;
        this.gameObject.SetActive(false);
    }
    #endregion

    #region public methods
    public void Open(string headlines, string _description)
    {
        HeadLine.text = headlines;
        Description.text = _description;
        this.gameObject.SetActive(true);
    }

    public void Close()
    {
        this.gameObject.SetActive(false);
    }
    #endregion
    public void FeedBackNow()
    {
        Debug.Log("FeedBack................" + feedBackText.text);
        this.gameObject.SetActive(false);
    }


}
