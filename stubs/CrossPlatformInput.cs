// Stand-in for the sample assets' input manager: virtual buttons and axes that the start or a test
// sets. A button is down or up only in the frame of its press or release.
using System.Collections.Generic;
using UnityEngine;

namespace UnitySampleAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        static Dictionary<string, int> down = new Dictionary<string, int>(), up = new Dictionary<string, int>();
        static Dictionary<string, float> axes = new Dictionary<string, float>();

        /// <summary>Presses the button in the next frame.</summary>
        public static void SetButtonDown(string name) => down[name] = Time.frameCount + 1;
        public static void SetButtonUp(string name) => up[name] = Time.frameCount + 1;
        public static void SetAxis(string name, float value) => axes[name] = value;

        public static bool GetButtonDown(string name) => down.TryGetValue(name, out int frame) && frame == Time.frameCount;
        public static bool GetButtonUp(string name) => up.TryGetValue(name, out int frame) && frame == Time.frameCount;
        public static float GetAxis(string name) => axes.TryGetValue(name, out float value) ? value : 0;
    }
}
