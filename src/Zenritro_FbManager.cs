using UnityEngine;

using Facebook.Unity;


public class Zenritro_FbManager : MonoBehaviour {
	
	// Awake function from Unity's MonoBehavior
	void Awake() {
		// ActivateApp runs in the Init callback because FB calls need initialization to finish
		// first.
		if (!FB.IsInitialized) {
			// Initialize the Facebook SDK
			FB.Init(delegate (){
				FB.ActivateApp ();
				Zenritro_Utils2018.jarToast("2Fb activated..", true, true);
			},null,null);
		} else {
			// Already initialized, signal an app activation App Event
			FB.ActivateApp();
		}
	}

	void OnApplicationPause(bool pauseStatus)
	{
		// A false pauseStatus means the app is resuming, so activation is logged again for the new
		// session.
		if (!pauseStatus)
		{
			//app resume
			if (FB.IsInitialized) {
				FB.ActivateApp();
			} 
		}
	}

    public static void LogLCEvent(int level,float valToSum)
    {
        Debug.Log("LevelComplete.currentScore=" + 1);
    }
    public static void LogInGame(int level, float valToSum)
    {
    }
    public static void LogLFEvent(int level, float valToSum)
    {
    }
    //impressions
    public static void LogImpressions(string adSdk, string inpage, string status)
    {
    }
}
