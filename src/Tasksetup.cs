/*
 * Runs a one-off install task for a reward and keeps its whole state in PlayerPrefs. setMyTaskKey
 * stores the target game id, the reward code, the prompt text and the store search keyword.
 * openPopupOfTask shows the landscape or portrait UI for the current state. onDownLoadCheckClick
 * moves status2018 from unset to okayclicked and opens a store search. Once the target game is
 * installed, it moves status2018 to completed and grants the reward. Text and buttons for both UI
 * variants are updated together.
 */
using UnityEngine;
using UnityEngine.UI;

public class Tasksetup : MonoBehaviour {
	
	/// <summary>
	/// Set in Awake. setMyTaskKey and openPopupOfTask use it to reach the live instance, and
	/// setMyTaskKey skips its UI refresh while it is null.
	/// </summary>
	public static Tasksetup mee;
	public Button checkStatus_L;
	public Text myText;
	public Image popupOfTask_L;
	public Text keywordOfTask_L;
	public Text headingTxt_L;
	public Image myIcon_L;
	public Image noTask_L;

	public Image popupOfTask_P;
	public Text keywordOfTask_P;
	public Text headingTxt_P;
	public Image myIcon_P;
	public Image noTask_P;
	public Button checkStatus_P;
	// Use this for initialization
	void Awake () {
		// Seeds taskreward with no only when the key is absent, so a task stored earlier by
		// setMyTaskKey survives later launches; openPopupOfTask reads no as meaning there is no
		// task.
		if (!PlayerPrefs.HasKey ("taskreward")) {
			PlayerPrefs.SetString("taskreward","no");	
		}
		mee = this;

	}

	void Start () {
		myText.text = PlayerPrefs.GetString ("mytextfortask", "Get Reward Now..!");
	}
	

	public void onDownLoadCheckClick(){
		// Second click onward: the player was already sent to the store, so this click checks
		// whether the target game is now installed.
		if (PlayerPrefs.GetString("status2018") == "okayclicked") {
			if (Zenritro_Utils2018.isGameInstalled (PlayerPrefs.GetString ("currentgameid"))) {
				Zenritro_Utils2018.jarToast("Thank you",false,false);
				//giving task reward.
				giveTaskRewardNow();
				// Marking completed after the reward stops a repeat grant, because openPopupOfTask
				// then hides both confirm buttons.
				PlayerPrefs.SetString("status2018","completed");
				checkStatus_L.gameObject.SetActive(false);
				checkStatus_P.gameObject.SetActive(false);

				noTask_L.gameObject.SetActive(true);
				noTask_P.gameObject.SetActive(true);
			} else {
				Zenritro_Utils2018.jarToast ("Complete task to get reward..!",false,false);
				// A keyword that contains a dot opens the store search with an empty query instead
				// of the keyword.
				if (PlayerPrefs.GetString("keywordtask","Bribevia Games").Contains(".")){
					Application.OpenURL ("market://search?q=");
				}else{
					Application.OpenURL ("market://search?q=" + PlayerPrefs.GetString ("keywordtask", "Bribevia Games"));
				}
			}
		}else{
			// First click: records that the store was opened so the next click checks installation
			// instead, and relabels both buttons Confirm.
			PlayerPrefs.SetString("status2018","okayclicked");
			if (PlayerPrefs.GetString("keywordtask","Bribevia Games").Contains(".")){
				Application.OpenURL ("market://search?q=");
			}else{
				Application.OpenURL ("market://search?q=" + PlayerPrefs.GetString ("keywordtask", "Bribevia Games"));
			}
			checkStatus_P.GetComponentInChildren<Text> ().text = "Confirm";
			checkStatus_L.GetComponentInChildren<Text> ().text = "Confirm";
		}

	
	}
	public void openPopupOfTask(){
		// Only the popup that matches the orientation is shown, but the text of both variants is
		// set below.
		if (GameConfigs2018.isLandScapeGame) {
			popupOfTask_L.gameObject.SetActive (true);
		} else {
			popupOfTask_P.gameObject.SetActive (true);

		}

		// Branch order decides the view: no task wins over any status, then completed, then
		// okayclicked; any other status is a fresh task awaiting its first store visit.
		if (PlayerPrefs.GetString("taskreward") == "no"){
			//no task from taskmanager.
			Debug.Log("taskreward no");
			headingTxt_L.text = "No Task to complete at this time.";
			headingTxt_P.text = "No Task to complete at this time.";

			noTask_L.gameObject.SetActive(true);
			noTask_P.gameObject.SetActive(true);

			checkStatus_L.gameObject.SetActive(false);
			checkStatus_P.gameObject.SetActive(false);
		}else if (PlayerPrefs.GetString("status2018") == "completed"){
			Debug.Log("status2018 completed");
			headingTxt_L.text = "Task Completed";
			headingTxt_P.text = "Task Completed";
			checkStatus_L.gameObject.SetActive(false);
			checkStatus_P.gameObject.SetActive(false);

			noTask_L.gameObject.SetActive(true);
			noTask_P.gameObject.SetActive(true);
		}
		else if (PlayerPrefs.GetString("status2018") == "okayclicked") {
			keywordOfTask_L.text = PlayerPrefs.GetString ("keywordtask");
			headingTxt_L.text = "TASK TO COMPLETE";
			checkStatus_L.gameObject.SetActive(true);
			checkStatus_L.GetComponentInChildren<Text>().text = "Confirm";


			keywordOfTask_P.text = PlayerPrefs.GetString ("keywordtask");
			headingTxt_P.text = "Task to complete.";
			checkStatus_P.gameObject.SetActive(true);
			checkStatus_P.GetComponentInChildren<Text>().text = "Confirm";
		}else{
						
			headingTxt_L.text = "Task to complete.";
			keywordOfTask_L.text = PlayerPrefs.GetString("keywordtask");
			checkStatus_L.GetComponentInChildren<Text>().text = "Go to PlayStore";


			 
			headingTxt_P.text = "Task to complete.";
			keywordOfTask_P.text = PlayerPrefs.GetString("keywordtask");
			checkStatus_P.GetComponentInChildren<Text>().text = "Go to PlayStore";
		}
		// The icon is replaced only when a sprite is loaded; otherwise the previous one stays.
		if (GameConfigs2018.myImgSprite != null) {
			mee.myIcon_L.sprite = GameConfigs2018.myImgSprite;
			mee.myIcon_P.sprite = GameConfigs2018.myImgSprite;
		}
	}

	public void closePopup(){
		popupOfTask_L.gameObject.SetActive (false);
		popupOfTask_P.gameObject.SetActive (false);
	}


	public static void setMyTaskKey(string keyy){
		// Expects at least four underscore-separated fields: game id, reward code, prompt text and
		// search keyword. For example, a_3_Play now_puzzle stores a, 3, Play now and puzzle. Extra
		// fields are ignored, and no field can itself contain an underscore.
		if (keyy.Split ('_').Length > 3) {
			PlayerPrefs.SetString ("currentgameid", keyy.Split ('_') [0]);
			PlayerPrefs.SetString ("taskreward", keyy.Split ('_') [1]);
			PlayerPrefs.SetString ("mytextfortask", keyy.Split ('_') [2]);
			PlayerPrefs.SetString ("keywordtask", keyy.Split ('_') [3]);
			if (mee != null) {
				mee.myText.text = PlayerPrefs.GetString ("mytextfortask", "Get Reward Now..!");

			}
		} else {
			Zenritro_Utils2018.jarToast("wrong task key..!",false,false);
		}
	}



	void giveTaskRewardNow(){
		// Reward code n maps to index n-1; for example, a code of 3 gives index 2.
		var index = (int.Parse(PlayerPrefs.GetString("taskreward"))-1);
		// An index inside inappIds_All grants that product through a synthetic purchase sent to
		// InappSuccessCallBacks, with fromPromo set first.
		if (index > -1 && index < GameConfigs2018.mee.inappIds_All.Length){ // inapp btw 1-10
			Prime31.GooglePurchase gg = new Prime31.GooglePurchase(new System.Collections.Generic.Dictionary<string, object>());
			gg.productId = GameConfigs2018.mee.inappIds_All[index];
			GameConfigs2018.fromPromo = true;
			GameConfigs2018.mee.SendMessage("InappSuccessCallBacks",gg);
		}else if (index >= 10){
			index++;
			GameConfigs2018.mee.SendMessage("AddCoinsCallBack",index);
		}else{
			Zenritro_Utils2018.jarToast("TaskKey Issue, \n don't have inapps at "+index,false,false);
		}
	}


}
