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

	// Registers itself and then hides, as FeedBackPopup does; a push without a link opens it once.
	void Awake()
	{
		Instance = this;
		gameObject.SetActive(false);
		if (PushNotificator.showInappDiscountFromPush)
		{
			PushNotificator.showInappDiscountFromPush = false;
			Open(GameConfigs2018.discountMessage);
		}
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
