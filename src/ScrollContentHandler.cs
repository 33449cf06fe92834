using UnityEngine;
using UnityEngine.UI;


public class ScrollContentHandler : MonoBehaviour
{

    public static ScrollContentHandler _instance;

    public ScrollRect _scrRect;
    public RectTransform _contentRect;


    public GameObject[] mg_Levelobj;

    int unlockedLvls;

    void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// Shifts the content so the level at index unlockedLvls - 1 sits at the scroll view's origin;
    /// unlockedLvls must be at least 1 or the index is out of range.
    /// </summary>
    public void Set_ScrollOnPosition()
    {
        Canvas.ForceUpdateCanvases();

        _contentRect.anchoredPosition = (Vector2)_scrRect.transform.InverseTransformPoint(_contentRect.position)
            - (Vector2)_scrRect.transform.InverseTransformPoint(mg_Levelobj[unlockedLvls-1].transform.position);
    }
}
