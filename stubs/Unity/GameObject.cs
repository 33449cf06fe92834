// Stand-in for UnityEngine.GameObject; not the real UnityEngine: a named node holding components in a plain hierarchy.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeFlag = true;
        internal bool keep;
        Transform ownTransform;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            ownTransform = new Transform { owner = this };
            components.Add(ownTransform);
            Engine.roots.Add(this);
        }

        public Transform transform => ownTransform;

        public bool activeSelf => activeFlag;

        public bool activeInHierarchy => !destroyed && activeFlag && (ownTransform.parentTransform is null || ownTransform.parentTransform.owner.activeInHierarchy);

        // Activating calls Awake (the first time) and OnEnable; deactivating calls OnDisable and stops coroutines.
        public void SetActive(bool value)
        {
            if (destroyed || activeFlag == value)
                return;
            bool was = activeInHierarchy;
            activeFlag = value;
            Engine.ActiveChanged(this, was);
        }

        public T GetComponent<T>() => components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.Where(c => !c.destroyed).OfType<T>().ToArray();

        // Self first, then children depth first; only objects active in the hierarchy.
        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy)
                return default(T);
            T found = GetComponent<T>();
            foreach (Transform child in ownTransform.children)
            {
                if (found is null)
                    found = child.owner.GetComponentInChildren<T>();
            }
            return found;
        }

        // Self first, then the parents; only objects active in the hierarchy.
        public T GetComponentInParent<T>()
        {
            for (Transform t = ownTransform; !(t is null); t = t.parentTransform)
            {
                T found = t.owner.activeInHierarchy ? t.owner.GetComponent<T>() : default(T);
                if (!(found is null))
                    return found;
            }
            return default(T);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        // Adds what [RequireComponent] asks for first; on an active object the new one gets Awake, then OnEnable.
        public Component AddComponent(Type componentType)
        {
            foreach (RequireComponent r in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (!components.Any(c => !c.destroyed && r.m_Type0.IsInstanceOfType(c)))
                    AddComponent(r.m_Type0);
            }
            Component added = AddRaw(componentType);
            if (activeInHierarchy)
                Engine.Wake(added);
            return added;
        }

        internal Component AddRaw(Type componentType)
        {
            if (typeof(Transform).IsAssignableFrom(componentType))
            {
                if (componentType == typeof(RectTransform) && !(ownTransform is RectTransform))
                    ReplaceTransform(new RectTransform { owner = this });
                return ownTransform;
            }
            Component c = (Component)Activator.CreateInstance(componentType, true);
            c.owner = this;
            components.Add(c);
            return c;
        }

        // A RectTransform takes the place of the Transform, as in Unity.
        void ReplaceTransform(RectTransform rt)
        {
            Transform old = ownTransform;
            old.CopyTo(rt);
            rt.parentTransform = old.parentTransform;
            if (!(old.parentTransform is null))
                old.parentTransform.children[old.parentTransform.children.IndexOf(old)] = rt;
            foreach (Transform child in old.children)
            {
                child.parentTransform = rt;
                rt.children.Add(child);
            }
            components[components.IndexOf(old)] = rt;
            old.destroyed = true;
            ownTransform = rt;
        }

        public void SendMessage(string methodName) => Engine.Send(this, methodName, null, false, true);

        public void SendMessage(string methodName, object value) => Engine.Send(this, methodName, value, true, true);

        // An active object by name, or by a path suffix such as "Parent/Child".
        public static GameObject Find(string name)
        {
            return Engine.ActiveObjects().FirstOrDefault(go =>
            {
                string path = Engine.PathOf(go);
                return go.name == name || path == name.TrimStart('/') || path.EndsWith("/" + name);
            });
        }
    }
}
