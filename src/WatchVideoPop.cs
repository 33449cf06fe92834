/*
 * A single-instance popup that offers a second rewarded video. It hides itself in Awake, fills its
 * text each time it is enabled, and on request starts a double-coin video and then closes.
 */
using UnityEngine;
using UnityEngine.UI;

public class WatchVideoPop : MonoBehaviour {

	public Text descriptionTxt;

	public static WatchVideoPop Instance;

	void Awake()
	{
		Instance = this;
		CloseMe();
	}

	// Use this for initialization
	void OnEnable () 
	{
		if (descriptionTxt) {
			// With videoRewardCoinsToAdd at 50, the text reports 50 coins added and offers 100 for
			// another video.
			descriptionTxt.text = GameConfigs2018.mee.videoRewardCoinsToAdd + " coins added successfully.."+ "\nwatch one more video to get " + GameConfigs2018.mee.videoRewardCoinsToAdd*2 + " coins";
		}
	}

	public void CloseMe()
	{
		this.gameObject.SetActive (false);
	}

	public void WatchAndEarnDouble()
	{
		GameConfigs2018.mee.showAnyRewardedVideo(GTARewardType.videoRewardCoinsDouble);
		Debug.Log("Watch video And Earn Double Coins :: InGame ");

		CloseMe();
	}

}
