/*
 * StartEntry moves the title above and the buttons below their resting spots. It then slides the
 * title to local y 145 over one second and the buttons to y 0 after 0.75 s.
 */
using UnityEngine;

public class MenuAnimationHandler : MonoBehaviour {

	public GameObject obj_Title;
	public GameObject obj_Buttons;
	
	public void StartEntry()
	{
		obj_Title.transform.localPosition=new Vector3 (0,500,0);
		obj_Buttons.transform.localPosition=new Vector3 (0,-300,0);
		iTween.MoveTo(obj_Title, iTween.Hash ("y",145, "islocal", true,"time", 1.0f, "easetype", iTween.EaseType.easeOutBack));
		iTween.MoveTo(obj_Buttons, iTween.Hash ("y",0, "islocal", true,"time", 1.0f, "easetype", iTween.EaseType.easeOutElastic,"delay",0.75f));
	}
}
