using UnityEngine;

/// <summary>
/// mee is set in Start, not Awake, so it is still null during other objects' Awake.
/// </summary>
public class Zenritro_InApps_IOSManager : MonoBehaviour {

	public static Zenritro_InApps_IOSManager mee;

	// Use this for initialization
	void Start () {
		mee = this;
	}
}
