using UnityEngine;
using UnityEngine.UI;

public class loadRotater : MonoBehaviour {

	public GameObject bg;
	public Text loadingTxt;
	
	// Use this for initialization
	void Awake () {
		loadingTxt.text = "Loading.";
		InvokeRepeating ("loadingprogress", 1f, 0.5f);
	}
	
	
	
	// Update is called once per frame
	void Update () {
		transform.Rotate(Vector3.back * 3);
	}
	
	
	void loadingprogress(){
		loadingTxt.text = loadingTxt.text + ".";
		// "Loading." has 8 characters, so it shows one to three dots and resets when a fourth is
		// added.
		if (loadingTxt.text.Length > 10) {
			loadingTxt.text = "Loading.";
		}
	}
}
