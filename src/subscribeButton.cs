/*
 * Button handler that forwards a click to GameConfigs2018's subscribe page routine.
 */
using UnityEngine;

public class subscribeButton : MonoBehaviour {
	
	public void SubscribeClick()
	{
		GameConfigs2018.GotoSubscribePage ();
	}		
}
