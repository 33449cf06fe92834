using UnityEngine;

/// <summary>
/// Keeps this GameObject across scene loads. It must be a root object.
/// </summary>
public class DontDestroyOnLoad : MonoBehaviour 
{
	// Use this for initialization
	void Awake () 
	{
		DontDestroyOnLoad(this.gameObject);
	}
	

}
