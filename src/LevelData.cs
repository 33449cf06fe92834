using UnityEngine;

/// <summary>
/// The level's settings in a match scene, read by UIHandler.
/// </summary>
public class LevelData : MonoBehaviour
{
	public static LevelData Instance;
	public bool isTimerLevel;
	public eLEVELMODE mLvlMode = eLEVELMODE.CarHit;
	public int iTrashCarCount = 3;
	/// <summary>
	/// The fraction of the vehicles' total hit value that must be done.
	/// </summary>
	public float _damageRequired = 0.5f;
	public string _Ins;
	public Sprite _InsImg;

	void Awake()
	{
		Instance = this;
	}
}
