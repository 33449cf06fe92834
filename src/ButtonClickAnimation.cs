/*
 * Pressing this object makes it shrink briefly and bounce back. Any iTween components still on it
 * are removed, its scale is reset to one, and a new punch-scale tween starts. Releasing the
 * pointer does nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ButtonClickAnimation : MonoBehaviour,IPointerUpHandler,IPointerDownHandler
{
    private CanvasGroup _BtnCanvasGroup;
    #region IPointerDownHandler implementation

    public void OnPointerDown(PointerEventData eventData)
    {
        if(gameObject.GetComponent<iTween>())
        {
            iTween[] _ITweenArray=this.gameObject.GetComponents <iTween>();
            for(int _i=(_ITweenArray.Length-1);_i>=0;_i--)
            {
            Object.Destroy(_ITweenArray[_i]);

            }

        }
        
        // Resetting here makes an interrupted punch start again from full size instead of from a
        // half-shrunk scale.
        gameObject.transform.localScale=Vector3.one;
        // A negative amount makes the punch shrink first; after the 0.06 s delay it settles over
        // 0.45 s.
        iTween.PunchScale(gameObject,iTween.Hash("amount",Vector3.one* -0.1f,"time",0.45f,"delay",0.06f,
                                                                    
                                                                    "easetype",iTween.EaseType.easeOutBounce));
       
    }

    #endregion
    #region IPointerUpHandler implementation

    public void OnPointerUp(PointerEventData eventData)
    {
        
    }

    #endregion

}
