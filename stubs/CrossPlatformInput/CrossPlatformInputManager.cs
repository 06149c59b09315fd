// Stand-in for Standard Assets' CrossPlatformInputManager: written for this project, not the package's code.
// Virtual axes as the joystick registers them, and buttons that the host presses and releases.
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        static Dictionary<string, VirtualAxis> _axes = new Dictionary<string, VirtualAxis>();
        static HashSet<string> _held = new HashSet<string>();
        static Dictionary<string, int> _downFrame = new Dictionary<string, int>();

        public class VirtualAxis
        {
            public string name { get; private set; }
            public float GetValue { get; private set; }
            public VirtualAxis(string name) { this.name = name; }
            public void Update(float value) { GetValue = value; }
            public void Remove() { UnRegisterVirtualAxis(name); }
        }

        public static void RegisterVirtualAxis(VirtualAxis axis) { _axes[axis.name] = axis; }
        public static void UnRegisterVirtualAxis(string name) { _axes.Remove(name); }
        public static float GetAxis(string name) { return _axes.TryGetValue(name, out VirtualAxis a) ? a.GetValue : 0; }

        /// <summary>The button goes down in the frame that runs next (or the one running now).</summary>
        public static void SetButtonDown(string name)
        {
            _held.Add(name);
            _downFrame[name] = Time.frameCount;
        }
        public static void SetButtonUp(string name) { _held.Remove(name); }
        public static bool GetButton(string name) { return _held.Contains(name); }
        public static bool GetButtonDown(string name) { return _downFrame.TryGetValue(name, out int f) && f == Time.frameCount; }

        internal static void Clear()
        {
            _axes.Clear();
            _held.Clear();
            _downFrame.Clear();
        }
    }
}
