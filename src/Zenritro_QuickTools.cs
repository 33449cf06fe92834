/*
 * Triggers the ad flow for a chosen page type and runs Facebook login. A menu-type instance fires
 * its page's ads once on Start. A level-complete instance advances a static level counter and
 * requests the score-double screen with a reward of 105. Every other page type shows rotation ads
 * for the current counter value.
 */
using UnityEngine;

public class Zenritro_QuickTools : MonoBehaviour {

	public static int dummyLevelNumber=0;
    public AdsPageType thisPageType = AdsPageType.menu;
    // Use this for initialization
    void Start () {
        if (thisPageType == AdsPageType.menu)
        {
            onClickThis();
        }
    }

    private bool loginToFB;
    public void onClickThis()
    {
        if (thisPageType == AdsPageType.lc)
        {
            // The counter is static, so every instance shares it.
            dummyLevelNumber++;
            GameConfigs2018.rewardForThisLevel = 105;
            GameConfigs2018.mee.showPreLCScoreDouble();
        }
        else
        {
            GameConfigs2018.mee.showRotationAds(dummyLevelNumber, thisPageType,false);
        }
    }

	public void FBLogindummy(){

		Facebook.Unity.FB.LogInWithReadPermissions (null,null);
		
	}

	//Facebook login
	public void FBLogin(){
        Debug.Log("--- loginToFB=" + loginToFB);
		if(!Facebook.Unity.FB.IsInitialized){
            loginToFB = true;
            Debug.LogError("------------------- FB Init call");
			Zenritro_Utils2018.jarToast("Facebook not initialized",false,false);
			return;
		}
		// Asks for the public_profile, email and user_friends permissions. HandleFBLoginResult
		// only logs or toasts the outcome and stores nothing from it.
		Facebook.Unity.FB.LogInWithReadPermissions (new System.Collections.Generic.List<string>() {
			"public_profile",
			"email",
			"user_friends"
		}, HandleFBLoginResult);
	}

	protected void HandleFBLoginResult(Facebook.Unity.IResult result)
	{
        Debug.Log("*************** HandleFBLoginResult=" + result);
		if (!string.IsNullOrEmpty(result.Error))
		{
			Zenritro_Utils2018.jarToast("FB Error..!",false,false);
            Debug.Log("--- HideNow call 4444444");
            loginToFB = false;
		} else if (result.Cancelled){
			Debug.Log("Cancelled in FB");
		}else 
		{
            Debug.Log("Logged in FB Done");
		}
    }

}
