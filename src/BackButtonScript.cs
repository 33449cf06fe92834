using UnityEngine;

public class BackButtonScript : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		// Kept alive across scene loads, so one instance persists for the whole session.
		DontDestroyOnLoad (gameObject);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	private void OnBackButtonClick()
	{
		

	}
}
