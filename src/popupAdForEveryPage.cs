/*
 * Shows the shared popup ad image on this object's Image, hides the object when no image is
 * loaded, and opens the stored click link when tapped.
 */
using UnityEngine;
using Prime31;
using UnityEngine.UI;

public class popupAdForEveryPage : MonoBehaviour {

	public static string mypackageID = string.Empty;
	
	// Use this for initialization
	void Start () {
		if (GameConfigs2018.popupAdImg != null) {
			var myy = GetComponent<Image>();
			myy.sprite = GameConfigs2018.popupAdImg;
		} else {
			gameObject.SetActive (false);
		}
	}


	/// <summary>
	/// Can apply popupAdImg after it loads; it enables the Image but does not reactivate a
	/// GameObject that Start deactivated.
	/// </summary>
	public void setImageForPopup(){
		var myy = GetComponent<Image>();
		myy.enabled = true;
		myy.sprite = GameConfigs2018.popupAdImg;
	}

	public void gotoPopupAd(){
		GameConfigs2018.openURL (GameConfigs2018.popupAdClickLink);
	}
}
