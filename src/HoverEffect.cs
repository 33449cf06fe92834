/*
 * Swaps the renderer material's main texture to HoverTexture while the mouse is over the required
 * collider, and back to NormalTexxture on exit, skipping any texture left unassigned.
 */
using UnityEngine;

[UnityEngine.RequireComponent(typeof(BoxCollider))]
[DisallowMultipleComponent]
public class HoverEffect : MonoBehaviour
{
    public Texture NormalTexxture;
    public Texture HoverTexture;
    private void OnMouseOver()
    {
        if (HoverTexture)
            GetComponent<Renderer>().material.mainTexture = HoverTexture;
    }
    private void OnMouseExit()
    {
        if (NormalTexxture)
            GetComponent<Renderer>().material.mainTexture = NormalTexxture;
    }
}
