/*
 * Animates a UI element once. 0.1 s after Start it springs to full scale with an elastic ease over
 * 0.5 s while moving 500 units left and 400 up over 2 s. When the move completes, iTween calls
 * OnCallDestroy by name and the GameObject is destroyed.
 */
using UnityEngine;

public class MoveAndDestroy : MonoBehaviour
{
    void Start()
    {
        Invoke("StartAniamtion", 0.1f);
    }

    void StartAniamtion()
    {
        iTween.ScaleTo(gameObject, iTween.Hash(
                                          "scale", Vector3.one,
                                          "time", 0.5f,
                                          "easetype", iTween.EaseType.easeOutElastic	));
        iTween.MoveTo(gameObject, iTween.Hash(
                                          "x", gameObject.GetComponent<RectTransform>().anchoredPosition.x - 500,
                                          "y", gameObject.GetComponent<RectTransform>().anchoredPosition.y + 400,
                                          "islocal", true,
                                          "time", 2,
                                          "easetype", iTween.EaseType.easeInOutSine,
                                          "oncomplete", "OnCallDestroy",
                                          "oncompletetarget", gameObject
                                          ));
    }

    void OnCallDestroy()
    {
        Destroy(gameObject);
    }
}
