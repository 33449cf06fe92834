/*
 * Plays the show and hide animations for a menu panel and, on entry, hands the global game state
 * back to the page. EntryAnimation zeroes every scale object, waits, optionally fades
 * obj_CenterFade in, then pops the objects to full size one after another. Only after the last one
 * starts does it write mState to StaticVariables.mGameState, which re-enables MenuHandler's button
 * handling. ExitAnimation fades the center group out and deactivates the panel after 0.5 s.
 */
using UnityEngine;
using System.Collections;

public class PopUpAnimationHandler : MonoBehaviour
{
    public CanvasGroup obj_CenterFade;
    public GameObject[] ScaleObjs;

    public IEnumerator EntryAnimation(eGameState mState,float delay =0)
    {

        // Scales are zeroed before the delay, so the objects stay hidden while waiting.
        for(int i=0;i<ScaleObjs.Length;i++)
        {
            ScaleObjs[i].transform.localScale = Vector3.zero;
        }
        yield return new WaitForSeconds(delay);
        if(obj_CenterFade)
        {
            iTween.ValueTo(obj_CenterFade.gameObject, iTween.Hash(
                                              "from", 0f,
                                              "to", 1f,
                                              "time", 0.5f,
                                              "easetype", iTween.EaseType.linear,
                                              "onupdate", "FadeCenterObject",
                                              "onupdatetarget", gameObject
                                              ));
            yield return new WaitForSeconds(0.4f);
        }

		for(int i = 0;i<ScaleObjs.Length;i++)
		{
			iTween.ScaleTo(ScaleObjs[i], iTween.Hash(
                                              "scale", Vector3.one,
                                              "time", 0.25f,
                                              "easetype", iTween.EaseType.spring));
			// Objects start 0.15 s apart. With a fade and three objects, the state is set 0.4 + 3
			// × 0.15 = 0.85 s after the delay.
			yield return new WaitForSeconds(0.15f);
		}

        // Passing None leaves the state unchanged.
        if (mState != eGameState.None)
        {
            StaticVariables.mGameState = mState;
        }

    }

    public void FadeCenterObject(float Val)
    {
        obj_CenterFade.alpha = Val;
    }

    public IEnumerator ExitAnimation()
    {
        if (obj_CenterFade)
        {
            iTween.ValueTo(obj_CenterFade.gameObject, iTween.Hash(
                                              "from", 1f,
                                              "to", 0f,
                                              "time", 0.5f,
                                              "easetype", iTween.EaseType.linear,
                                              "onupdate", "FadeCenterObject",
                                              "onupdatetarget", gameObject
                                              ));
        }
        // Waits 0.5 s even without a fade group, so callers see the same timing either way.
        yield return new WaitForSeconds(0.5f);

        gameObject.SetActive(false);
    }
}
