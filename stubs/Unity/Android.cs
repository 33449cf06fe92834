// Stand-in for Unity's Android Java bridge (AndroidJavaObject, AndroidJavaClass, AndroidJNI); not the real one: each call is printed as "Java: <class>.<method>(<values>)" and nothing runs on a device.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        // The package ids the device has installed; isInstalled answers from it.
        public static HashSet<string> InstalledPackages = new HashSet<string>();

        readonly string className;

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            Print(className, "<init>", args);
        }

        internal AndroidJavaObject(string className, bool quiet) => this.className = className;

        public void Call(string methodName, params object[] args) => Print(className, methodName, args);

        public T Call<T>(string methodName, params object[] args) => Answer<T>(methodName, args);

        public void CallStatic(string methodName, params object[] args) => Print(className, methodName, args);

        public T CallStatic<T>(string methodName, params object[] args) => Answer<T>(methodName, args);

        // An object field (such as UnityPlayer.currentActivity) gives an object whose calls print as "<class>.<field>.<method>".
        public T GetStatic<T>(string fieldName) => typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(className + "." + fieldName, true) : default(T);

        public void Dispose()
        {
        }

        // Prints the call; isInstalled answers "true"/"false" from InstalledPackages, a bool answers true, anything else its default.
        T Answer<T>(string methodName, object[] args)
        {
            Print(className, methodName, args);
            if (typeof(T) == typeof(string) && methodName == "isInstalled")
            {
                bool installed = args != null && args.Length > 0 && args[0] is string id && InstalledPackages.Contains(id);
                return (T)(object)(installed ? "true" : "false");
            }
            if (typeof(T) == typeof(bool))
            {
                return (T)(object)true;
            }
            return default(T);
        }

        internal static void Print(string className, string methodName, object[] args)
        {
            IEnumerable<string> values = (args ?? new object[] { null }).Select(Format);
            Console.WriteLine("Java: " + className + "." + methodName + "(" + string.Join(", ", values) + ")");
        }

        static string Format(object v) => v == null ? "null" : v is bool b ? (b ? "true" : "false") : Convert.ToString(v, CultureInfo.InvariantCulture);
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className, true)
        {
        }
    }

    public static class AndroidJNI
    {
        public static int AttachCurrentThread()
        {
            AndroidJavaObject.Print("AndroidJNI", "AttachCurrentThread", new object[0]);
            return 0;
        }

        public static int DetachCurrentThread()
        {
            AndroidJavaObject.Print("AndroidJNI", "DetachCurrentThread", new object[0]);
            return 0;
        }
    }
}
