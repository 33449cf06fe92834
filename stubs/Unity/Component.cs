// Stand-in for UnityEngine.Component, Transform and RectTransform; not the real UnityEngine: world position is parent position + local position (rotation and scale are kept, not applied).
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject owner;
        internal bool awoken;

        public GameObject gameObject => owner;

        public Transform transform => owner?.transform;

        public override string name
        {
            get => owner?.name;
            set
            {
                if (!(owner is null))
                    owner.name = value;
            }
        }

        public T GetComponent<T>() => owner.GetComponent<T>();

        public T GetComponentInChildren<T>() => owner.GetComponentInChildren<T>();

        public T GetComponentInParent<T>() => owner.GetComponentInParent<T>();

        public void SendMessage(string methodName) => owner.SendMessage(methodName);

        public void SendMessage(string methodName, object value) => owner.SendMessage(methodName, value);
    }

    // Enumerating it gives the children.
    public class Transform : Component, IEnumerable
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        /// <summary>
        /// rotation and eulerAngles are two separate values here, and Rotate only adds to
        /// eulerAngles. In Unity both are views of one rotation, so setting either one changes the
        /// other.
        /// </summary>
        public Quaternion rotation { get; set; } = Quaternion.identity;
        public Vector3 eulerAngles { get; set; }

        public Transform parent
        {
            get => parentTransform;
            set => SetParent(value, true);
        }

        public Vector3 position
        {
            get => parentTransform is null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform is null ? value : value - parentTransform.position;
        }

        public void SetParent(Transform p) => SetParent(p, true);

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 world = position;
            bool was = owner.activeInHierarchy;
            Reparent(p);
            if (worldPositionStays)
                position = world;
            Engine.ActiveChanged(owner, was);
        }

        internal void Reparent(Transform p)
        {
            if (parentTransform is null)
                Engine.roots.Remove(owner);
            else
                parentTransform.children.Remove(this);
            parentTransform = p;
            if (p is null)
                Engine.roots.Add(owner);
            else
                p.children.Add(this);
        }

        // A child by name, or a path of names "a/b" below this one; inactive ones too.
        public Transform Find(string n)
        {
            Transform current = this;
            foreach (string part in n.Split('/'))
                current = current?.children.FirstOrDefault(c => c.name == part);
            return current;
        }

        public void Rotate(Vector3 eulers) => eulerAngles += eulers;

        /// <summary>
        /// Only the world position is subtracted. Unity's InverseTransformPoint also undoes this
        /// transform's rotation and scale.
        /// </summary>
        public Vector3 InverseTransformPoint(Vector3 point) => point - position;

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        internal void CopyTo(Transform other)
        {
            other.localPosition = localPosition;
            other.localScale = localScale;
            other.rotation = rotation;
            other.eulerAngles = eulerAngles;
            if (this is RectTransform from && other is RectTransform to)
                to.sizeDelta = from.sizeDelta;
        }
    }

    // Anchored at the parent's centre: anchoredPosition is localPosition's x and y; rect is sizeDelta around a centred pivot.
    public sealed class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);

        public Vector2 anchoredPosition
        {
            get => new Vector2(localPosition.x, localPosition.y);
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }

        public Rect rect => new Rect(-sizeDelta.x / 2f, -sizeDelta.y / 2f, sizeDelta.x, sizeDelta.y);
    }
}
