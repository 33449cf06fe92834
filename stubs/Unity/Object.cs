// Stand-in for UnityEngine.Object (the base of every engine object); not the real UnityEngine.
using System;
using System.Linq;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;
        internal bool pendingDestroy;

        public virtual string name
        {
            // A destroyed object still answers its name here; Unity throws a
            // MissingReferenceException.
            get => objectName;
            set => objectName = value;
        }

        // A destroyed object equals null and tests false, as Unity's do.
        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed;
            bool bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;

        public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);

        public override string ToString() => destroyed ? "null" : name + " (" + GetType().FullName + ")";

        // Removes the object (or component) at the end of the frame.
        public static void Destroy(Object obj)
        {
            if (obj is null || obj.destroyed || obj.pendingDestroy)
                return;
            obj.pendingDestroy = true;
            Engine.destroyQueue.Add(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go is null)
                return;
            if (go.transform.parentTransform is null)
                go.keep = true;
            else
                Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
        }

        public static Object Instantiate(Object original)
        {
            if (original is GameObject || original is Component)
                return Engine.Clone(original);
            // Any other object gets a shallow field copy that keeps the same name; Unity copies it
            // through serialization and adds "(Clone)" to the name.
            Object copy = (Object)original.MemberwiseClone();
            copy.pendingDestroy = false;
            return copy;
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Object copy = Instantiate(original);
            Transform t = copy is GameObject go ? go.transform : (copy as Component)?.transform;
            if (!(t is null))
            {
                t.position = position;
                t.rotation = rotation;
            }
            return copy;
        }

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));

        // The first component of that type on an object active in the hierarchy.
        public static Object FindObjectOfType(Type type)
        {
            return Engine.ActiveObjects().SelectMany(go => go.components).FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
        }
    }
}
