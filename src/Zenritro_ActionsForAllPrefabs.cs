/*
 * Routes button actions from many prefabs to the ad, billing, store and Play Games managers; which
 * serialized reference is assigned decides what Awake prepares. Awake acts only on the first
 * assigned reference in its chain, so a prefab that has both a more-games label and a sign-in text
 * gets only the label count. The sign-in text also serves as the sign-in state that
 * GoogleSignInAndOut reads.
 */
using UnityEngine;
using UnityEngine.UI;

public class Zenritro_ActionsForAllPrefabs : MonoBehaviour {

	public static int totalMgCount=4;
	public GameObject mGamesLabel;          // Label showing if the user has unviewed games
	public Text googleSignObj;
	public GameObject rateObj;
	public GameObject giftBox;
	public InputField promoCodeBox;
	public Text buyText;
	public GTARewardType thisVideoType;
	int tempID;
	void Awake(){
		if(mGamesLabel!=null){
			setMgCount();
		}else if(googleSignObj!=null){
			if(Social.localUser.authenticated){
				googleSignObj.text="Sign Out";
			}else{
				googleSignObj.text="Sign In";
			}
			// Authentication can finish after Awake, so the label is read again after two and four
			// seconds. Invoke finds checkagain by name, so renaming that method means updating
			// these strings.
			Invoke ("checkagain", 2);
			Invoke ("checkagain", 4);
		}else if(rateObj!=null){
		}else if(giftBox!=null){
			
		}else if(promoCodeBox!=null){
			
		}else if(thisVideoType!=GTARewardType.none){
		}else if(buyText!=null){
			
		}
	}
	void checkagain(){
		if(googleSignObj!=null){
			if(Social.localUser.authenticated){
				googleSignObj.text="Sign Out";
			}else{
				googleSignObj.text="Sign In";
			}
		}
	}
	void dummyPromoClick(){
		GameConfigs2018.mee.onPromoCode(promoCodeBox.text);
	}
	public void ShowGame(int i) {
		GameConfigs2018.openURL(GameConfigs2018.popupAdClickLink);
	}

	public void RateGame() {
	}

	void setMgCount(){
		mGamesLabel.SetActive(true);
		// Random.Range with int bounds excludes the top value, so the badge shows a number from 1
		// to 4.
		mGamesLabel.GetComponentInChildren<Text>().text = Random.Range(1,5)+ "";
	}

	public void MoreGames() {
		if(string.IsNullOrEmpty(GameConfigs2018.moreGamePubId)){
			GameConfigs2018.mee.exitAdMee.ONorOff(true);
		}else{
			string url = "market://search?q=pub:{0}";
			string url2 =string.Format(url, GameConfigs2018.moreGamePubId);
			GameConfigs2018.openURL(url2);
		}
		mGamesLabel.SetActive(false);
	}

	public void GiftAction(){

		DiscountPopup.Instance.Open(GameConfigs2018.discountMessage);
	}


	public void WatchVideo() {

		if(thisVideoType!= GTARewardType.none){
			GameConfigs2018.mee.showAnyRewardedVideo( thisVideoType);
		}else{
			Zenritro_Utils2018.jarToast("Not selected Video Type", false, false);
		}
	}



	public void GoogleSignInAndOut(){
		// The label text "Sign Out" means the user is signed in. Any other text starts
		// Authenticate, and only a successful result changes the label.
		if(googleSignObj.text=="Sign Out"){
			Zenritro_GPGManager.signOut();
			googleSignObj.text="Sign In";
		}else{
			
			Social.localUser.Authenticate((bool success) => {
				
				Debug.Log("Google Play Successd=" + success);
				if (success) {
					googleSignObj.text="Sign Out";
				}
				return;
			});
		}
		// The button stays disabled for one second to block repeat taps, then comes back whether
		// or not Authenticate has answered.
		googleSignObj.GetComponentInParent<Button>().enabled=false;
		Invoke ("setEnablewithdelay",1);
	}
	void setEnablewithdelay(){
		if(googleSignObj!=null){
			googleSignObj.GetComponentInParent<Button>().enabled=true;
		}
	}

	public void showAch(){
		Zenritro_GPGManager.showAchievements();
	}
	public void showLB(){
		Zenritro_GPGManager.showLeaderBoard();
	}


	public void ShareNow() {

		GameConfigs2018.mee.shareFB (string.Empty);

	}


	public void OpenPromoCode() {

		Zenritro_Utils2018.usePromoCode ("Please Enter Promo Code..!");

	}


	public void BUY(){

		Zenritro_IABManager.mee.BUY (tempID);
		// tempID starts at 0 and grows with each tap, so taps buy inappIds_All[0], [1], [2] in
		// turn. Nothing wraps the index, and buyText shows the next index two seconds later.
		tempID++;
		Invoke ("buytext", 2);

	}
	public void BUYDISC(){
		// Always buys the last entry of inappIds_All.
		Zenritro_IABManager.mee.BUY (GameConfigs2018.mee.inappIds_All.Length-1);
	}
	void buytext(){
		if(buyText!=null){
			buyText.text = tempID + "";
		}
	}
}
