/*
 * Declares a MonoBehaviour whose Awake and Start hooks run no statements.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MovieSplashZenritro : MonoBehaviour
{
    void Awake()
    {
    }

    void Start()
    {
    }

}
