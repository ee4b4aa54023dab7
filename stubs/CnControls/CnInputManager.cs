// Stand-in for the CnControls on-screen joystick asset: each axis reads the value that the host's
// joystick set for it, 0 for one never set.
using System.Collections.Generic;

namespace CnControls
{
    public static class CnInputManager
    {
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0;
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;
    }
}
