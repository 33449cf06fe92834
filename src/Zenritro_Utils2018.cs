using UnityEngine;
public class Zenritro_Utils2018 : MonoBehaviour 
{
	public static string[] localNotifList;
	public static string gameName = "Game 2018";
	public static string promoCode1 = "happy_2";
	public static string promoCode2 = "levels_4";
	public static string promoCode3 = "bribevia393_3";
	void Start () 
	{
	}
	public static void jarToast(string msgg,bool fortester=false,bool noEditorAlert=false)
	{
		if (fortester == false)
		{
			jarclass("showUnityMsg",msgg);
		}else
		{
			if (GameConfigs2018.isTester == true)
			{
				jarclass("showUnityMsg",msgg);
			}
		}
		Debug.Log("jartoast=" + msgg);
	}

	public static void jarclass(string method,string msgg)
	{
		#if UNITY_ANDROID
		AndroidJavaClass jc = new AndroidJavaClass("com.example.passmsg.MainActivity");
		jc.CallStatic(method, msgg);


		#if UNITY_EDITOR && RUNLOGS
		ShowEditorAlert("Editor Msg.. " + msgg);
		
		#endif
		#endif
		Debug.Log("JarClass Method=" + method + " LogMsg=" + msgg);
	}
	public	static bool isGameInstalled(string gamePackageID)
	{
		#if UNITY_ANDROID
		AndroidJavaClass jc = new AndroidJavaClass("com.example.passmsg.MainActivity");
		string returnVal= jc.CallStatic<string>("isInstalled", gamePackageID);
		if (returnVal == "true")
		{
			return true;
		}else
		{
			return false;

		}
		#else
		return false;
		#endif
	}





	static void createLocalNotif(string message,string Titlee,long timeInMSecs)
	{
	}
	public static void StartLocalNotifications()
	{
	}

	
	public string LocalIPAddress()
	{
		string host = string.Empty;

		return host;
	}
	public static void ShowEditorAlert(string msg)
	{
	}
	public static void usePromoCode(string message)
	{
		Debug.Log("-->> promo is=" + promoCode1);
#if UNITY_ANDROID
		AndroidJavaClass jc = new AndroidJavaClass("com.example.passmsg.MainActivity");
		jc.CallStatic("showPromoCode",message,"xyzzyx");
#endif
	}

	public static void StartBelowWithTread()
	{
		System.Threading.Thread t1 =new System.Threading.Thread(ListenThread);
		t1.IsBackground = false;
		t1.Start();

	}

	public static void ListenThread()
	{
		#if UNITY_ANDROID
AndroidJNI.AttachCurrentThread();

AndroidJavaObject utilText = new AndroidJavaObject("java.lang.String", "some_string");
int hashCode = utilText.Call<int>("hashCode");
		Debug.Log(hashCode);
AndroidJNI.DetachCurrentThread();
		#endif
	}

	public static void showPopupNotificationAt(string descreption)
	{
	}

 public static  void ApplicationSendBack ()
	{
     using(AndroidJavaClass unityClass =new AndroidJavaClass( "com.unity3d.player.UnityPlayer"))
        {
         AndroidJavaObject activity = unityClass.GetStatic<AndroidJavaObject>("currentActivity");
         activity.Call<bool>("moveTaskToBack", true);
         }
 } 
	public static	void ApplicationQuit()
	{
			using(AndroidJavaClass unityClass =new AndroidJavaClass( "com.unity3d.player.UnityPlayer"))
		{
			AndroidJavaObject activity = unityClass.GetStatic<AndroidJavaObject>("currentActivity");
			activity.Call("finish");
		}
	}  
}
