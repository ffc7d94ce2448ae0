// Stand-in for the Unity engine (UnityEngine): objects, components, their lifecycle, scenes and the
// host's side (Host), as plain as the game allows. It is not Unity; physics and rendering are left out.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public enum HideFlags { None = 0, HideAndDontSave = 61 }

    public class Object
    {
        internal bool destroyed;
        string objectName;
        public virtual string name { get { return objectName; } set { objectName = value; } }
        public HideFlags hideFlags;

        // As in Unity, a destroyed object compares equal to null and is false as a bool.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override string ToString() { return name; }

        public static void Destroy(Object o) { Host.destroyQueue.Add(o); }
        public static void DestroyImmediate(Object o) { Host.DestroyNow(o); }
        /// <summary>
        /// This stub keeps the root of whatever object is given, unlike Unity, where
        /// DontDestroyOnLoad works only on root objects and warns for a child.
        /// </summary>
        public static void DontDestroyOnLoad(Object o) { Host.GameObjectOf(o).transform.root.gameObject.keep = true; }
        public static Object Instantiate(Object original) { return Host.Clone(original, null); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Host.Clone(original, t => { t.position = position; t.rotation = rotation; });
        }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        internal bool activeSelfValue = true, asset, keep;
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get { return (Transform)components[0]; } }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            components.Add(new Transform { gameObject = this });
            Host.objects.Add(this);
            foreach (Type t in types) AddComponent(t);
        }

        public bool activeSelf { get { return activeSelfValue; } }
        public bool activeInHierarchy
        {
            get
            {
                Transform parent = transform.parent;
                return activeSelfValue && (parent == null ? !asset : parent.gameObject.activeInHierarchy);
            }
        }
        public void SetActive(bool value)
        {
            if (value == activeSelfValue) return;
            activeSelfValue = value;
            Host.Refresh(this);
        }
        public bool CompareTag(string t) { return tag == t; }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type) { return components.Find(c => type.IsInstanceOfType(c) && !c.destroyed); }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            if (type == typeof(RectTransform) || typeof(UI.Graphic).IsAssignableFrom(type)) Host.MakeRect(this);
            if (typeof(Transform).IsAssignableFrom(type)) return transform;
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            Host.FillDefaults(c, 0);
            Host.Refresh(this);
            return c;
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null); }
        public void SendMessage(string methodName, object value)
        {
            bool received = false;
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour && !c.destroyed) received |= Host.Call((MonoBehaviour)c, methodName, value);
            if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        /// <summary>
        /// Only an exact name matches here, unlike Unity's GameObject.Find, which also takes a path
        /// of names split by slashes.
        /// </summary>
        public static GameObject Find(string name) { return Host.Live().Find(g => g.name == name); }
        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws; the array
        /// form likewise gives an empty array where Unity throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) { return Host.Live().Find(g => g.tag == tag); }
        public static GameObject[] FindGameObjectsWithTag(string tag) { return Host.Live().FindAll(g => g.tag == tag).ToArray(); }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public bool CompareTag(string t) { return gameObject.CompareTag(t); }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }
    }

    public class Behaviour : Component
    {
        bool enabledValue = true;
        public bool enabled
        {
            get { return enabledValue; }
            set { if (enabledValue != value) { enabledValue = value; Host.Refresh(gameObject); } }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, onEnabled, started;
        public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, -1); }
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Host.invokes.Add(new Host.Invocation { target = this, method = methodName, due = Time.time + time, rate = repeatRate });
        }
        public static void print(object message) { Debug.Log(message); }
    }

    public class Transform : Component, IEnumerable
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;
        Transform parentValue;
        internal List<Transform> children = new List<Transform>();

        // Setting the parent keeps the world position and rotation, as in Unity.
        public Transform parent
        {
            get { return parentValue; }
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                if (parentValue != null) parentValue.children.Remove(this);
                parentValue = value;
                if (value != null) value.children.Add(this);
                position = p;
                rotation = r;
                Host.Refresh(gameObject);
            }
        }
        internal void ReplaceParentLink(Transform newParent) { parentValue = newParent; }
        public Transform root { get { return parentValue == null ? this : parentValue.root; } }
        public Vector3 position
        {
            get { return parentValue == null ? localPosition : parentValue.TransformPoint(localPosition); }
            set { localPosition = parentValue == null ? value : parentValue.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return parentValue == null ? localRotation : parentValue.rotation * localRotation; }
            set { localRotation = parentValue == null ? value : Quaternion.Inverse(parentValue.rotation) * value; }
        }
        public Vector3 lossyScale { get { return parentValue == null ? localScale : Vector3.Scale(parentValue.lossyScale, localScale); } }
        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 l = Quaternion.Inverse(rotation) * (p - position), s = lossyScale;
            return new Vector3(l.x / s.x, l.y / s.y, l.z / s.z);
        }
        public void Rotate(float x, float y, float z) { localRotation = localRotation * Quaternion.Euler(x, y, z); }
        public void LookAt(Transform target) { rotation = Quaternion.LookRotation(target.position - position, Vector3.up); }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        /// <summary>
        /// Only direct children are searched, by exact name, unlike Unity's FindChild, which also
        /// follows a slash-separated path.
        /// </summary>
        public Transform FindChild(string name) { return children.Find(c => c.name == name); }
        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
    }

    public class RectTransform : Transform
    {
        /// <summary>
        /// These four vectors are only stored; nothing reads them to size or place the object,
        /// unlike Unity, where they set the rectangle within its parent.
        /// </summary>
        public Vector2 anchorMin, anchorMax, offsetMin, offsetMax;
    }

    /// <summary>
    /// The engine's side, driven by the host program (the example or a test): scenes in build order
    /// with their builders, frames of a given length, prefabs, input for the next frame, and a reset.
    /// </summary>
    public static class Host
    {
        internal class Invocation { public MonoBehaviour target; public string method; public float due, rate; }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Object> destroyQueue = new List<Object>();
        internal static List<Invocation> invokes = new List<Invocation>();
        internal static List<KeyCode> keysUp = new List<KeyCode>();
        internal static List<string> guiClicks = new List<string>();
        static List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        static string pendingScene;
        static int building;
        static Dictionary<Type, Dictionary<string, MethodInfo>> methods = new Dictionary<Type, Dictionary<string, MethodInfo>>();
        /// <summary>Every line written through Debug, in order.</summary>
        public static List<string> Log = new List<string>();

        /// <summary>Registers a scene in build order, with the builder that creates its objects.</summary>
        public static void AddScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }
        internal static string SceneName(int index) { return scenes[index].Key; }

        /// <summary>Marks an object as a prefab asset: no lifecycle calls, and Find does not see it.</summary>
        public static GameObject MarkPrefab(GameObject prefab) { prefab.asset = true; Refresh(prefab); return prefab; }

        /// <summary>A key released, or a GUI.Button with this text clicked, in the next frame.</summary>
        public static void KeyUp(KeyCode key) { keysUp.Add(key); }
        public static void ClickGUI(string text) { guiClicks.Add(text); }

        /// <summary>Runs frames of the given length for the given time.</summary>
        public static void Run(float seconds, float frame = 0.02f)
        {
            for (float t = 0; t < seconds - 1e-4f; t += frame) Step(frame);
        }

        public static void Step(float frame)
        {
            Time.realtimeSinceStartup += frame;
            Time.deltaTime = frame * Time.timeScale;
            Time.time += Time.deltaTime;
            // FixedUpdate runs exactly once per Step, whatever the frame length, unlike Unity,
            // which runs it on its own fixed timestep, zero or several times per frame.
            Phase("FixedUpdate");
            Phase("Update");
            Invocation[] due = invokes.FindAll(i => i.due <= Time.time + 1e-5f).ToArray();
            Array.Sort(due, (a, b) => a.due.CompareTo(b.due));
            foreach (Invocation i in due)
            {
                if (i.rate >= 0) i.due += i.rate; else invokes.Remove(i);
                if (i.target == null) invokes.Remove(i); else Call(i.target, i.method, null);
            }
            Phase("LateUpdate");
            Phase("OnGUI");
            keysUp.Clear();
            guiClicks.Clear();
            while (destroyQueue.Count > 0)
            {
                Object o = destroyQueue[0];
                destroyQueue.RemoveAt(0);
                DestroyNow(o);
            }
            if (pendingScene != null) LoadScene();
        }

        /// <summary>Calls OnApplicationQuit on every behaviour, as Unity does when the player quits.</summary>
        public static void Quit() { foreach (MonoBehaviour b in Behaviours()) if (b.awoken) Call(b, "OnApplicationQuit", null); }

        /// <summary>Destroys everything and clears the engine's and the plugins' state, for the next test.</summary>
        public static void Reset()
        {
            foreach (GameObject g in objects.ToArray()) if (g.transform.parent == null) DestroyNow(g);
            objects.Clear();
            destroyQueue.Clear();
            invokes.Clear();
            keysUp.Clear();
            guiClicks.Clear();
            scenes.Clear();
            pendingScene = null;
            Log.Clear();
            PlayerPrefs.DeleteAll();
            Application.loadedLevelName = "";
            Time.time = Time.deltaTime = Time.realtimeSinceStartup = 0;
            Time.timeScale = 1;
            Random.InitState(0);
            Screen.SetResolution(1280, 720, true);
            Advertisements.Advertisement.Reset();
            StartApp.StartAppWrapper.Reset();
            Vungle.Reset();
            GooglePlayConnection.Reset();
            GooglePlayManager.Reset();
            AndroidDialog.Shown = null;
            UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.Reset();
        }

        internal static void LoadLevel(string name) { pendingScene = name; }

        // At the end of the frame: every scene object not kept by DontDestroyOnLoad goes, then the
        // scene's builder runs, and its objects are woken once they are all built.
        static void LoadScene()
        {
            string name = pendingScene;
            pendingScene = null;
            foreach (GameObject g in objects.ToArray())
                if (g.transform.parent == null && !g.keep && !g.asset) DestroyNow(g);
            Application.loadedLevelName = name;
            KeyValuePair<string, Action> scene = scenes.Find(s => s.Key == name);
            if (scene.Value == null) return;
            building++;
            scene.Value();
            building--;
            foreach (GameObject g in objects.ToArray()) if (g.transform.parent == null) Refresh(g);
        }

        internal static List<GameObject> Live() { return objects.FindAll(g => g.activeInHierarchy); }

        static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject g in objects.ToArray())
                foreach (Component c in g.components) if (c is MonoBehaviour) list.Add((MonoBehaviour)c);
            return list;
        }

        // Start runs once, before a behaviour's first frame call.
        static void Phase(string message)
        {
            foreach (MonoBehaviour b in Behaviours())
            {
                if (!b.onEnabled || b.destroyed) continue;
                if (!b.started) { b.started = true; Call(b, "Start", null); }
                if (b.onEnabled && !b.destroyed) Call(b, message, null);
            }
        }

        // Awake once and OnEnable when a behaviour becomes active and enabled; OnDisable when it stops.
        internal static void Refresh(GameObject g)
        {
            if (building > 0 || g.destroyed) return;
            foreach (Component c in g.components.ToArray())
            {
                MonoBehaviour b = c as MonoBehaviour;
                if (b == null) continue;
                if (!b.awoken && g.activeInHierarchy) { b.awoken = true; Call(b, "Awake", null); }
                bool on = b.awoken && g.activeInHierarchy && b.enabled && !b.destroyed;
                if (on && !b.onEnabled) { b.onEnabled = true; Call(b, "OnEnable", null); }
                else if (!on && b.onEnabled) { b.onEnabled = false; Call(b, "OnDisable", null); }
            }
            foreach (Transform child in g.transform) Refresh(child.gameObject);
        }

        // Message methods of any access level are found by name; one argument is passed where taken.
        internal static bool Call(MonoBehaviour target, string name, object arg)
        {
            Dictionary<string, MethodInfo> byName;
            if (!methods.TryGetValue(target.GetType(), out byName)) methods[target.GetType()] = byName = new Dictionary<string, MethodInfo>();
            MethodInfo m;
            if (!byName.TryGetValue(name, out m))
            {
                for (Type t = target.GetType(); m == null && t != null; t = t.BaseType)
                    foreach (MethodInfo candidate in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (candidate.Name == name && candidate.GetParameters().Length <= 1 && (m == null || candidate.GetParameters().Length == 1)) m = candidate;
                byName[name] = m;
            }
            if (m == null) return false;
            try { m.Invoke(target, m.GetParameters().Length == 1 ? new[] { arg } : null); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
            return true;
        }

        internal static void DestroyNow(Object o)
        {
            if (o == null) return;
            GameObject g = o as GameObject;
            if (g == null && !(o is Component)) { o.destroyed = true; return; }
            // Destroying a Transform falls through and destroys its whole GameObject here, unlike
            // Unity, which refuses to destroy a Transform and logs an error.
            if (g == null && !(o is Transform))
            {
                Component c = (Component)o;
                if (c is MonoBehaviour && ((MonoBehaviour)c).onEnabled) Call((MonoBehaviour)c, "OnDisable", null);
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                return;
            }
            g = GameObjectOf(o);
            if (g.activeSelfValue) g.SetActive(false);
            foreach (Transform child in g.transform) DestroyNow(child.gameObject);
            if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
            // No behaviour gets OnDestroy in this stub, unlike Unity, which sends it to each
            // behaviour of a destroyed object that had been active.
            foreach (Component c in g.components) c.destroyed = true;
            g.destroyed = true;
            objects.Remove(g);
        }

        internal static GameObject GameObjectOf(Object o) { return o as GameObject ?? ((Component)o).gameObject; }

        // UI components need a RectTransform in place of the plain Transform.
        internal static void MakeRect(GameObject g)
        {
            Transform old = g.transform;
            if (old is RectTransform) return;
            RectTransform rect = new RectTransform { gameObject = g, localPosition = old.localPosition, localRotation = old.localRotation, localScale = old.localScale, children = old.children };
            rect.ReplaceParentLink(old.parent);
            if (old.parent != null) old.parent.children[old.parent.children.IndexOf(old)] = rect;
            foreach (Transform child in old.children) child.ReplaceParentLink(rect);
            g.components[0] = rect;
        }

        // As a scene object has them from the Inspector: null serializable class fields get an instance,
        // null arrays and lists an empty one.
        internal static void FillDefaults(object o, int depth)
        {
            if (depth > 6) return;
            foreach (FieldInfo f in o.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                Type t = f.FieldType;
                object v = f.GetValue(o);
                if (v == null)
                {
                    if (t.IsArray) v = Array.CreateInstance(t.GetElementType(), 0);
                    else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) v = Activator.CreateInstance(t);
                    else if (IsPlainSerializable(t)) v = Activator.CreateInstance(t);
                    f.SetValue(o, v);
                }
                if (v != null && IsPlainSerializable(t)) FillDefaults(v, depth + 1);
            }
        }

        static bool IsPlainSerializable(Type t)
        {
            return t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && !t.IsGenericType && !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t)
                && t != typeof(string) && !t.IsArray && t.GetConstructor(Type.EmptyTypes) != null;
        }

        // Instantiate: the whole hierarchy with its components; references inside it point into the
        // clone, serializable class instances, arrays and lists are copied deep, the rest is shared.
        internal static Object Clone(Object original, Action<Transform> place)
        {
            GameObject source = GameObjectOf(original);
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            building++;
            GameObject copy = CloneTree(source, map);
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Transform)
                {
                    Transform s = (Transform)pair.Key, d = (Transform)pair.Value;
                    d.localPosition = s.localPosition; d.localRotation = s.localRotation; d.localScale = s.localScale;
                }
                else if (pair.Key is Component)
                {
                    // Only public fields are copied, unlike Unity, which also copies private
                    // fields marked SerializeField; and public fields of types Unity does not
                    // serialize, such as dictionaries, end up shared with the original here rather
                    // than left as a fresh instance sets them.
                    foreach (FieldInfo f in pair.Key.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                        f.SetValue(pair.Value, CopyValue(f.GetValue(pair.Key), map));
                    if (pair.Key is Behaviour) ((Behaviour)pair.Value).enabled = ((Behaviour)pair.Key).enabled;
                }
            }
            copy.name = source.name + "(Clone)";
            if (place != null) place(copy.transform);
            building--;
            Refresh(copy);
            return original is GameObject ? copy : map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name) { tag = source.tag, activeSelfValue = source.activeSelfValue };
            if (source.transform is RectTransform) MakeRect(copy);
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                Component d = (Component)Activator.CreateInstance(c.GetType(), true);
                d.gameObject = copy;
                copy.components.Add(d);
                map[c] = d;
            }
            foreach (Transform child in source.transform)
                CloneTree(child.gameObject, map).transform.parent = copy.transform;
            return copy;
        }

        static object CopyValue(object v, Dictionary<Object, Object> map)
        {
            if (v == null) return null;
            Object uo = v as Object;
            if (uo != null) { Object mapped; return map.TryGetValue(uo, out mapped) ? mapped : v; }
            Type t = v.GetType();
            if (t.IsArray)
            {
                Array a = (Array)v, copy = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map), i);
                return copy;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)v) list.Add(CopyValue(item, map));
                return list;
            }
            if (!IsPlainSerializable(t)) return v;
            object result = Activator.CreateInstance(t);
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public)) f.SetValue(result, CopyValue(f.GetValue(v), map));
            return result;
        }
    }
}
