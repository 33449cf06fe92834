using UnityEngine;
using UnityEngine.UI;


public class ScrollContentHandler : MonoBehaviour
{

    public static ScrollContentHandler _instance;

    public ScrollRect _scrRect;
    public RectTransform _contentRect;


    public GameObject[] mg_Levelobj;

    void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// Shifts the content so the newest unlocked level sits at the scroll view's origin.
    /// </summary>
    public void Set_ScrollOnPosition()
    {
        Canvas.ForceUpdateCanvases();

        _contentRect.anchoredPosition = (Vector2)_scrRect.transform.InverseTransformPoint(_contentRect.position)
            - (Vector2)_scrRect.transform.InverseTransformPoint(mg_Levelobj[StaticVariables.iUnlockLevels-1].transform.position);
    }
}
