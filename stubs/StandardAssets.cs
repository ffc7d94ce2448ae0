// Stand-ins for two helpers the game uses from outside code: Unity's standard cross-platform input
// (axis values that the host sets) and PreviewScreenUtil (an object's rectangle on screen, projected
// through Camera.main).
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        static Dictionary<string, float> axes = new Dictionary<string, float>();

        /// <summary>The host: an axis value.</summary>
        public static void SetAxis(string name, float value) { axes[name] = value; }
        public static float GetAxis(string name) { float v; return axes.TryGetValue(name, out v) ? v : 0; }
        internal static void Reset() { axes.Clear(); }
    }
}

public static class PreviewScreenUtil
{
    public static Rect getObjectBounds(GameObject go)
    {
        Transform t = go.transform;
        Vector3 half = new Vector3(t.lossyScale.x / 2, t.lossyScale.y / 2, 0);
        Vector3 a = Camera.main.WorldToScreenPoint(t.position - half), b = Camera.main.WorldToScreenPoint(t.position + half);
        return new Rect(System.Math.Min(a.x, b.x), System.Math.Min(a.y, b.y), System.Math.Abs(b.x - a.x), System.Math.Abs(b.y - a.y));
    }
}
