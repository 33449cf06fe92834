// Stand-in for Unity's UI (UnityEngine.UI, UnityEngine.Events, UnityEngine.EventSystems, Canvas, CanvasGroup); not the real UI: components only hold their values, nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Canvas : Behaviour
    {
        // Nothing is laid out, so there is nothing to update.
        public static void ForceUpdateCanvases()
        {
        }
    }

    public class CanvasGroup : Behaviour
    {
        /// <summary>
        /// Only alpha is kept; Unity's CanvasGroup also has interactable, blocksRaycasts and
        /// ignoreParentGroups.
        /// </summary>
        public float alpha { get; set; } = 1f;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    /// <summary>
    /// Listeners can only be added and invoked here; Unity's UnityEvent also removes them and holds
    /// persistent ones set in the editor.
    /// </summary>
    public class UnityEvent
    {
        List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call) => calls.Add(call);

        public void Invoke()
        {
            foreach (UnityAction call in calls.ToArray())
                call();
        }

        // For Instantiate: the same listeners, those on copied objects pointed at the copies.
        internal UnityEvent Copy(Func<object, object> remap)
        {
            UnityEvent copy = (UnityEvent)MemberwiseClone();
            copy.calls = new List<UnityAction>();
            foreach (UnityAction call in calls)
            {
                object target = call.Target == null ? null : remap(call.Target);
                copy.calls.Add(target == call.Target ? call : (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), target, call.Method));
            }
            return copy;
        }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler
    {
    }

    public interface IPointerDownHandler : IEventSystemHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler : IEventSystemHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    /// <summary>
    /// Carries no data; Unity's PointerEventData holds the position, the button and the pressed
    /// object.
    /// </summary>
    public class PointerEventData
    {
    }
}

namespace UnityEngine.UI
{
    public abstract class Graphic : MonoBehaviour
    {
        public Color color { get; set; } = Color.white;
    }

    public class Text : Graphic
    {
        public string text { get; set; } = "";

        public Text()
        {
            color = new Color(50f / 255f, 50f / 255f, 50f / 255f, 1f);
        }
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
        public float fillAmount { get; set; } = 1f;
    }

    public class Button : MonoBehaviour
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
        public bool interactable { get; set; } = true;
    }

    public class InputField : MonoBehaviour
    {
        public string text { get; set; } = "";
    }

    public class ScrollRect : MonoBehaviour
    {
    }

    public struct UIVertex
    {
        public Vector3 position;
        public Color32 color;
    }

    // Holds real vertices; the stream is the vertices in order (no triangles).
    public class VertexHelper
    {
        readonly List<UIVertex> vertices = new List<UIVertex>();

        public VertexHelper()
        {
        }

        // Stand-in only: a helper holding these vertices.
        public VertexHelper(List<UIVertex> vertices) => this.vertices.AddRange(vertices);

        public int currentVertCount => vertices.Count;

        public void AddVert(UIVertex v) => vertices.Add(v);

        public void GetUIVertexStream(List<UIVertex> stream)
        {
            stream.Clear();
            stream.AddRange(vertices);
        }

        public void PopulateUIVertex(ref UIVertex vertex, int i) => vertex = vertices[i];

        public void SetUIVertex(UIVertex vertex, int i) => vertices[i] = vertex;
    }

    public abstract class BaseMeshEffect : MonoBehaviour
    {
        public abstract void ModifyMesh(VertexHelper vh);

        public virtual bool IsActive() => isActiveAndEnabled;
    }
}
