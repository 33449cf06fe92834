/*
 * On Awake, loads the scene named in StaticVariables.str_SceneToLoad, shows loadingTxt after one
 * second, and deactivates itself once a level finishes loading.
 */
using UnityEngine;

public class Loading : MonoBehaviour
{
    public GameObject loadingTxt;


    private void Awake()
    {
        loadingTxt.SetActive(false);
        Invoke("showloading", 1f);
        UnityEngine.SceneManagement.SceneManager.LoadScene(StaticVariables.str_SceneToLoad);
    }

    void showloading()
    {
        loadingTxt.SetActive(true);
    }

    void OnLevelWasLoaded(int level)
    {
        gameObject.SetActive(false);
    }
}
