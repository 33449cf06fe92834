using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The gift popup: the discount message, with the social offers not yet taken.
/// </summary>
public class DiscountPopup : MonoBehaviour
{
	public static DiscountPopup Instance;
	public Text messageText;
	public GameObject subscribeOffer;
	public GameObject likeOffer;
	public GameObject followOffer;

	void Awake()
	{
		Instance = this;
	}

	public void Open(string message)
	{
		messageText.text = message;
		gameObject.SetActive(true);
		refreshButtons();
	}

	public void refreshButtons()
	{
		subscribeOffer.SetActive(PlayerPrefs.GetString(NewUI.subscribed) != "true");
		likeOffer.SetActive(PlayerPrefs.GetString(NewUI.liked) != "true");
		followOffer.SetActive(PlayerPrefs.GetString(NewUI.followed) != "true");
	}
}
