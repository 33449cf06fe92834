// Stand-in for Unity's small static services (Debug, Application, Screen, SystemInfo, QualitySettings) and script attributes; not the real UnityEngine: logs and URLs go to the standard output.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(Text(message));

        /// <summary>
        /// A warning prints exactly like Log, with no mark; Unity logs it with the warning type.
        /// </summary>
        public static void LogWarning(object message) => Console.WriteLine(Text(message));

        public static void LogError(object message) => Console.WriteLine("Error: " + Text(message));

        static string Text(object message) => message == null ? "Null" : message.ToString();
    }

    public static class Application
    {
        public static string productName { get; set; } = "Game";
        public static string bundleIdentifier { get; set; } = "com.example.game";

        /// <summary>
        /// Only prints the URL; Unity hands it to the system to open.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);

        // Ends the run: the start stops when Engine.QuitRequested is set.
        public static void Quit()
        {
            Console.WriteLine("Application.Quit");
            Engine.QuitRequested = true;
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public static class SystemInfo
    {
        // Megabytes; the start sets it from GRAPHICS_MEMORY.
        public static int graphicsMemorySize { get; set; } = 1024;
    }

    public static class QualitySettings
    {
        internal const int DefaultLevel = 2;
        internal static int level = DefaultLevel;

        /// <summary>
        /// applyExpensiveChanges is ignored, and the level is only stored and logged; Unity applies
        /// that level's settings.
        /// </summary>
        public static void SetQualityLevel(int index, bool applyExpensiveChanges = true)
        {
            level = index;
            Debug.Log("Quality level set: " + index);
        }

        public static int GetQualityLevel() => level;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    // AddComponent adds the required component first when it is missing.
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;

        public RequireComponent(Type requiredComponent) => m_Type0 = requiredComponent;
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class DisallowMultipleComponent : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }
}
