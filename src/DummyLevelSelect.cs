/*
 * This stores the chosen level and loads the loading scene with a target scene name; the flag
 * ignores every click after the first.
 */
using UnityEngine;

public class DummyLevelSelect : MonoBehaviour {

    bool isTouched = false;
    public void OnButtonClick(int no)
    {
        if (isTouched)
        {
            return;
        }
        StaticVariables.iCurrentLevel = no;
        isTouched = true;
        StaticVariables.str_SceneToLoad = "CarCrashControl";
        UnityEngine.SceneManagement.SceneManager.LoadScene("LoadingScene");
    }
}
