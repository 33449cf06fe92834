/*
 * On start, schedules a local notification through an Android Java class and hides the exit web
 * view five seconds later; showweb and hideweb also serve as public hooks.
 */
using UnityEngine;
using System;
using Prime31;

public class testAdss : MonoBehaviour {
	public string[] localNotifList;
	
	// Use this for initialization
	void Start () {
		// Random.Range with int bounds excludes 3, so it picks index 0 to 2 and localNotifList
		// needs at least three entries; 86400000 ms is 24 hours.
		createLocalNotif(localNotifList[UnityEngine.Random.Range(0,3)],"gameName",86400000);
		Invoke ("hideweb", 5f);



	}

	static void createLocalNotif(string message, string Titlee, long timeInMSecs){

		AndroidJavaClass notifyClass = new AndroidJavaClass("com.example.passmsg.MainActivity");
		//Call the LocalNotif method.
		notifyClass.CallStatic("NewLocal",message ,Titlee,timeInMSecs);
		
		//Display that this notification was called.
		Debug.Log("zenritro*****created notifications.");
	}

	public void showweb()
	{
		GameConfigs2018.ShowExitWebView ();
	}

	public void hideweb()
	{
		GameConfigs2018.HideExitWebView ();
		Debug.Log ("hided.!");
	}
}
