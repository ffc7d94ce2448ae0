// Stand-in for the Unity engine's services and plain components (UnityEngine): time, screen, input,
// log, saved preferences, scene loading, camera, physics bodies and wheels (state only: the host moves
// them), lines, audio, lights and attributes. Not Unity: nothing is rendered, simulated or played.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
        public static float timeScale = 1;
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1280;
        public static int height { get; private set; } = 720;
        /// <summary>
        /// Takes effect at once and ignores fullscreen; Unity applies a new resolution at the end
        /// of the frame.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; }
    }

    public enum KeyCode { Return = 13, Escape = 27 }

    public static class Input
    {
        public static bool GetKeyUp(KeyCode key) { return Host.keysUp.Contains(key); }
    }

    public static class GUI
    {
        /// <summary>
        /// Ignores position and draws nothing: it returns true when the host's click set holds this
        /// button's text, where Unity returns true on a real click.
        /// </summary>
        public static bool Button(Rect position, string text) { return Host.guiClicks.Contains(text); }
    }

    public static class Debug
    {
        public static void Log(object message) { Host.Log.Add("" + message); Console.WriteLine(message); }
        /// <summary>
        /// Writes an ordinary Log line with an "Error: " prefix; Unity logs the message itself at
        /// error level.
        /// </summary>
        public static void LogError(object message) { Log("Error: " + message); }
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { int v; return ints.TryGetValue(key, out v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { ints[key] = value; }
        public static void Save() { }
        public static void DeleteAll() { ints.Clear(); }
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; }
        public static void LoadLevel(string name) { Host.LoadLevel(name); }
        public static void LoadLevel(int index) { Host.LoadLevel(Host.SceneName(index)); }
    }

    // A perspective camera looking along its forward axis.
    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public static Camera main
        {
            get
            {
                GameObject g = Host.Live().Find(o => o.tag == "MainCamera" && o.GetComponent<Camera>() != null);
                return g == null ? null : g.GetComponent<Camera>();
            }
        }
        float Focal { get { return Screen.height / 2f / (float)Math.Tan(fieldOfView * Math.PI / 360); } }
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            return new Vector3(Screen.width / 2f + l.x * Focal / l.z, Screen.height / 2f + l.y * Focal / l.z, l.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 l = new Vector3((p.x - Screen.width / 2f) * p.z / Focal, (p.y - Screen.height / 2f) * p.z / Focal, p.z);
            return transform.position + transform.rotation * l;
        }
    }

    [Flags]
    public enum RigidbodyConstraints { None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8 }

    public class Rigidbody : Component
    {
        public float mass = 1;
        public Vector3 centerOfMass, velocity;
        public RigidbodyConstraints constraints;
    }

    public class Collider : Component { }

    public struct WheelFrictionCurve
    {
        public float extremumSlip, extremumValue, asymptoteSlip, asymptoteValue, stiffness;
    }

    public class WheelCollider : Collider
    {
        public WheelFrictionCurve forwardFriction = new WheelFrictionCurve { extremumSlip = 0.4f, extremumValue = 1, asymptoteSlip = 0.8f, asymptoteValue = 0.5f, stiffness = 1 };
        /// <summary>
        /// rpm is a writable field here, set by whatever drives the wheel; in Unity it is read-only
        /// and comes from the physics.
        /// </summary>
        public float motorTorque, brakeTorque, steerAngle, rpm;
        /// <summary>The wheel's place, turned by its steering angle.</summary>
        public void GetWorldPose(out Vector3 pos, out Quaternion quat)
        {
            // Neither suspension travel nor wheel spin enters the pose, though Unity's pose
            // includes both.
            pos = transform.position;
            quat = transform.rotation * Quaternion.Euler(0, steerAngle, 0);
        }
    }

    public class LineRenderer : Component
    {
        List<Vector3> positions = new List<Vector3>();
        public void SetVertexCount(int count)
        {
            while (positions.Count > count) positions.RemoveAt(positions.Count - 1);
            while (positions.Count < count) positions.Add(Vector3.zero);
        }
        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
        public int positionCount { get { return positions.Count; } }
        public Vector3 GetPosition(int index) { return positions[index]; }
    }

    public class AudioClip : Object { }

    // Playing lasts until Stop; what was started is kept for reading back.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, playOnAwake = true;
        public float volume = 1, minDistance = 1, maxDistance = 500, spatialBlend;
        public bool isPlaying { get; private set; }
        public List<AudioClip> played = new List<AudioClip>();
        public void Play() { isPlaying = true; played.Add(clip); }
        // The clips are blank: a one-shot ends at once, as a Unity one-shot ends with its clip.
        public void PlayOneShot(AudioClip oneShot) { played.Add(oneShot); }
        public void Stop() { isPlaying = false; }
    }

    public class Light : Behaviour { public float intensity = 1; }

    public class GUIText : Behaviour
    {
        public string text;
        public Vector2 pixelOffset;
    }

    public class Sprite : Object { }
    public class Texture : Object { }
    public class Texture2D : Texture { }

    public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class HideInInspector : Attribute { }
    public class ContextMenu : Attribute { public ContextMenu(string itemName) { } }
    public class ExecuteInEditMode : Attribute { }
}
