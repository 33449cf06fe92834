using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// This shows one level button's number and lock state by comparing it with the global unlocked
/// count. A locked level opens the unlock screen; an unlocked one becomes the current level.
/// </summary>
public class LevelDataUI : MonoBehaviour {

    public int iLevelNo=1;

    public Text txt_LvlNo;
    bool isLocked = true;
    public Image LockImg;
	// Use this for initialization
	void Start () {
        SetLockValues();
	}
    /// <summary>
    /// This is public so it can be called again to refresh the lock after the unlocked count
    /// changes.
    /// </summary>
    public void SetLockValues()
    {
        
        txt_LvlNo.text = "" + iLevelNo;


        // With 3 levels unlocked, levels 1–3 are open and level 4 shows the lock.
        if (iLevelNo <= StaticVariables.iUnlockLevels)
        {
            isLocked = false;
            if(LockImg)
            LockImg.enabled = false;
        }
        else
        {
            isLocked = true;
            if (LockImg)
            LockImg.enabled = true;
        }
    }
    public void OnButton()
    {
        Debug.Log("BUTTON");
        if (isLocked)
        {
            MenuHandler.Instance.OnButtonClick("UnlockLevels");
        }
        else
        {

            StaticVariables.iCurrentLevel = iLevelNo;
            MenuHandler.Instance.OnButtonClick("Levels");
        }
    }
}
