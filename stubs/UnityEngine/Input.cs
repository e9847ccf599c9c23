// Stand-in for the Unity engine: input. The host sets the axes and presses the keys.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { None, Escape, LeftAlt, RightAlt }

    public static class Input
    {
        private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        private static readonly Dictionary<KeyCode, int> pressed = new Dictionary<KeyCode, int>();

        /// <summary>An axis the host never set reads 0.</summary>
        public static float GetAxis(string axisName)
        {
            float v;
            return axes.TryGetValue(axisName, out v) ? v : 0f;
        }

        public static bool GetKey(KeyCode key) { return GetKeyDown(key); }

        public static bool GetKeyDown(KeyCode key)
        {
            int frame;
            return pressed.TryGetValue(key, out frame) && frame == Time.frameCount;
        }

        /// <summary>Host-only: holds an axis at that value until set again.</summary>
        public static void SetAxis(string axisName, float value) { axes[axisName] = value; }

        /// <summary>Host-only: the key goes down during the next frame and up after it.</summary>
        public static void PressKey(KeyCode key) { pressed[key] = Time.frameCount + 1; }
    }
}
