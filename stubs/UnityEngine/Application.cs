// Stand-in for the Unity engine: the application, quality settings, the handheld device, the
// console log and the Inspector's attributes.
using System;
using System.Reflection;

namespace UnityEngine
{
    public static class Application
    {
        /// <summary>Host-only: set by Quit; the host ends the run when it is set.</summary>
        public static bool isQuitRequested;

        public static string productName
        {
            get
            {
                Assembly a = Assembly.GetEntryAssembly();
                AssemblyProductAttribute p = a == null ? null : a.GetCustomAttribute<AssemblyProductAttribute>();
                // The product name here comes from the entry assembly's product attribute, or else
                // the assembly's name, and is empty without an entry assembly; Unity returns the
                // product name set in the Player Settings.
                return p != null ? p.Product : a == null ? string.Empty : a.GetName().Name;
            }
        }

        public static string version
        {
            get
            {
                Assembly a = Assembly.GetEntryAssembly();
                return a == null ? string.Empty : a.GetName().Version.ToString(3);
            }
        }

        /// <summary>Saves the PlayerPrefs, as Unity does on quitting.</summary>
        public static void Quit()
        {
            PlayerPrefs.Save();
            isQuitRequested = true;
        }
    }

    public static class QualitySettings
    {
        public static int antiAliasing;

        public static string[] names = { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };
    }

    public static class Handheld
    {
        /// <summary>Host-only: how many times the device vibrated.</summary>
        public static int vibrations;

        public static void Vibrate() { vibrations++; }
    }

    /// <summary>
    /// Only English exists in this stub, unlike Unity's enum, which lists many languages.
    /// </summary>
    public enum SystemLanguage { English }

    /// <summary>Writes to the console: warnings and errors with a prefix.</summary>
    public static class Debug
    {
        private static void Write(string prefix, object message)
        {
            Console.Out.WriteLine(prefix + (message == null ? "Null" : message.ToString()));
        }

        public static void Log(object message) { Write(string.Empty, message); }

        public static void LogWarning(object message) { Write("Warning: ", message); }

        public static void LogError(object message) { Write("Error: ", message); }

        public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }

        public static void LogWarningFormat(string format, params object[] args) { LogWarning(string.Format(format, args)); }

        public static void LogErrorFormat(string format, params object[] args) { LogError(string.Format(format, args)); }

        /// <summary>
        /// This draws nothing in this stub; Unity draws the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }

    public abstract class PropertyAttribute : Attribute
    {
        public int order { get; set; }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : PropertyAttribute
    {
        public readonly string header;

        public HeaderAttribute(string header) { this.header = header; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : PropertyAttribute
    {
        public readonly float min, max;

        public RangeAttribute(float min, float max) { this.min = min; this.max = max; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class TooltipAttribute : PropertyAttribute
    {
        public readonly string tooltip;

        public TooltipAttribute(string tooltip) { this.tooltip = tooltip; }
    }

    /// <summary>AddComponent adds the required components first.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0, m_Type1;

        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }

        public RequireComponent(Type requiredComponent, Type requiredComponent2) : this(requiredComponent) { m_Type1 = requiredComponent2; }
    }
}
