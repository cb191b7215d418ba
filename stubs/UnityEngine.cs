// Stand-in for the Unity engine's object model (UnityEngine): objects, game objects, components,
// transforms, the behaviour life cycle and a small frame driver (Engine) for the host and the tests.
// Nothing is rendered; only what the game's scripts and the host call is here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

/// <summary>
/// Imitates Unity's object model and drives it frame by frame through reflection. Game objects keep
/// their components in a list and register with Engine.objects unless they are built as assets. The
/// shared Engine.building flag decides that registration, and it also holds back Awake while a
/// scene or clone is being built; once the build ends, the new tree is woken at once. Engine.Frame
/// delivers posted messages and advances Time, then runs Start for newly awoken behaviours. It then
/// runs fixed steps with FixedUpdate and Rigidbody2D integration, followed by Update, due Invoke
/// timers, LateUpdate and OnGUI. It ends by applying due Destroy calls and any scene load requested
/// during the frame.
/// </summary>
public class Object {
    internal bool destroyed;
    string objectName = "";

    public virtual string name { get { return objectName; } set { objectName = value; } }

    static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

    // Unity's rule: a destroyed object compares equal to null.
    public static bool operator ==(Object a, Object b) {
        if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
        return ReferenceEquals(a, b);
    }
    public static bool operator !=(Object a, Object b) { return !(a == b); }
    public static implicit operator bool(Object o) { return !IsNull(o); }
    public override bool Equals(object o) { return o is Object other ? this == other : o == null && IsNull(this); }
    public override int GetHashCode() { return base.GetHashCode(); }
    public override string ToString() { return name; }

    public static void Destroy(Object obj) { Engine.Destroy(obj, 0); }
    public static void Destroy(Object obj, float t) { Engine.Destroy(obj, t); }

    public static void DontDestroyOnLoad(Object target) {
        GameObject go = target is Component c ? c.gameObject : target as GameObject;
        if (go != null) go.transform.root.gameObject.keep = true;
    }

    public static Object Instantiate(Object original) { return Engine.Clone(original, null, null); }
    public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
        return Engine.Clone(original, position, rotation);
    }
    public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Clone(original, null, null); }
    public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object {
        return (T)Engine.Clone(original, position, rotation);
    }

    public static Object FindObjectOfType(Type type) {
        foreach (GameObject go in Engine.Live())
            if (go.activeInHierarchy)
                foreach (Component c in go.components)
                    if (type.IsInstanceOfType(c)) return c;
        return null;
    }
}

public sealed class GameObject : Object {
    internal readonly List<Component> components = new List<Component>();
    internal bool isAsset;
    internal bool keep;
    bool active = true;

    public string tag = "Untagged";
    public Transform transform { get; private set; }
    public GameObject gameObject { get { return this; } }

    public GameObject(string name, params Type[] components) {
        this.name = name;
        isAsset = Engine.building == Engine.Building.Asset;
        transform = (Transform)Activator.CreateInstance(
            components.Contains(typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform));
        transform.gameObject = this;
        this.components.Add(transform);
        if (!isAsset) Engine.objects.Add(this);
        foreach (Type t in components) if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
    }

    public bool activeSelf { get { return active; } }
    public bool activeInHierarchy {
        get { return !destroyed && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
    }

    /// <summary>
    /// Only Awake is sent on activation. This stub never calls OnEnable or OnDisable, which Unity
    /// sends whenever a behaviour becomes active or inactive.
    /// </summary>
    public void SetActive(bool value) {
        active = value;
        if (value && activeInHierarchy && Engine.building == Engine.Building.None) Engine.Awake(this);
    }

    public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

    public Component AddComponent(Type type) {
        Component c = (Component)Activator.CreateInstance(type, true);
        c.gameObject = this;
        components.Add(c);
        if (Engine.building == Engine.Building.None && activeInHierarchy && c is MonoBehaviour mb) Engine.Awake(mb);
        return c;
    }

    public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

    public Component GetComponent(Type type) {
        foreach (Component c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
        return null;
    }

    public T GetComponentInChildren<T>() {
        if (!activeInHierarchy) return default(T);
        Component c = GetComponent(typeof(T));
        if (c != null) return (T)(object)c;
        foreach (Transform child in transform.children) {
            T found = child.gameObject.GetComponentInChildren<T>();
            if (found != null) return found;
        }
        return default(T);
    }

    public static GameObject Find(string name) {
        return Engine.Live().FirstOrDefault(g => g.activeInHierarchy && g.name == name);
    }

    /// <summary>
    /// An unknown tag just gives null here. Unity throws a UnityException when the tag is not
    /// defined in its tag manager, and FindGameObjectsWithTag behaves the same way.
    /// </summary>
    public static GameObject FindGameObjectWithTag(string tag) {
        return Engine.Live().FirstOrDefault(g => g.activeInHierarchy && g.tag == tag);
    }

    public static GameObject[] FindGameObjectsWithTag(string tag) {
        return Engine.Live().Where(g => g.activeInHierarchy && g.tag == tag).ToArray();
    }

    // Calls the method on every behaviour of this object, private ones too.
    public void SendMessage(string methodName) { SendMessage(methodName, null); }

    public void SendMessage(string methodName, object value) {
        bool received = false;
        foreach (Component c in components.ToList()) {
            if (!(c is MonoBehaviour) || c.destroyed) continue;
            MethodInfo m = Engine.FindMethod(c.GetType(), methodName);
            if (m == null) continue;
            ParameterInfo[] ps = m.GetParameters();
            object[] args = ps.Length == 0 ? null : new object[] {
                value == null || ps[0].ParameterType.IsInstanceOfType(value) ? value
                : Convert.ChangeType(value, ps[0].ParameterType) };
            received = true;
            Engine.Invoke(m, c, args);
        }
        // A missing receiver is only a warning here, while Unity's default SendMessage option
        // requires a receiver and logs an error.
        if (!received) Debug.LogWarning("SendMessage " + methodName + " has no receiver on " + name + "!");
    }
}

public class Component : Object {
    public GameObject gameObject { get; internal set; }
    public Transform transform { get { return gameObject.transform; } }
    public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
    public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
    public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
}

public class Behaviour : Component {
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour {
    internal bool awoken, started;

    public void Invoke(string methodName, float time) { Engine.invokes.Add(new Engine.Timer(this, methodName, Time.time + time)); }
}

public class Transform : Component {
    internal readonly List<Transform> children = new List<Transform>();
    Transform parentTransform;

    public Vector3 localPosition;
    public Quaternion localRotation = Quaternion.identity;
    public Vector3 localScale = Vector3.one;

    // A child's position is its parent's position plus its local position.
    public Vector3 position {
        // Unity also applies the parent's rotation and scale to the local position, in both the
        // getter and the setter. This stub ignores both, so a rotated or scaled parent gives a
        // different world position here than in Unity.
        get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
        set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
    }

    public Quaternion rotation {
        get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
        set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
    }


    // Setting the parent keeps the world position and rotation.
    public Transform parent {
        get { return parentTransform; }
        // World scale is not kept: localScale stays as it was, whereas Unity's parent setter also
        // adjusts the local scale by default.
        set {
            Vector3 p = position;
            Quaternion r = rotation;
            if (parentTransform != null) parentTransform.children.Remove(this);
            parentTransform = value;
            if (value != null) value.children.Add(this);
            position = p;
            rotation = r;
        }
    }

    public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
    public int childCount { get { return children.Count; } }
    public Transform GetChild(int index) { return children[index]; }
    public Vector3 right { get { return rotation * Vector3.right; } }
    public Vector3 up { get { return rotation * Vector3.up; } }

    public void RotateAround(Vector3 point, Vector3 axis, float angle) {
        Quaternion q = Quaternion.AngleAxis(angle, axis);
        position = point + q * (position - point);
        rotation = q * rotation;
    }
}

public class RectTransform : Transform { }

// The frame driver that plays the Unity player's part for the host and the tests.
public static class Engine {
    public const float FrameTime = 1f / 60f;
    public const float FixedTime = 0.02f;

    internal enum Building { None, Scene, Asset }
    internal static Building building = Building.None;
    internal static List<GameObject> objects = new List<GameObject>();
    internal static List<Timer> invokes = new List<Timer>();
    static List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
    static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
    static Dictionary<string, Func<GameObject>> prefabBuilders = new Dictionary<string, Func<GameObject>>();
    static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
    static List<Action> messages = new List<Action>();
    static Dictionary<Type, Dictionary<string, MethodInfo>> methods = new Dictionary<Type, Dictionary<string, MethodInfo>>();
    static HashSet<KeyCode> keysPressed = new HashSet<KeyCode>();
    static HashSet<string> labelsPressed = new HashSet<string>();
    internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
    internal static HashSet<string> labelsDown = new HashSet<string>();
    public static List<string> GuiLabels = new List<string>(); // the buttons drawn in the last frame's OnGUI
    static string sceneToLoad;
    static float fixedAccumulator;

    internal class Timer {
        public MonoBehaviour Target; public string Method; public float At;
        public Timer(MonoBehaviour target, string method, float at) { Target = target; Method = method; At = at; }
    }

    public static string ActiveScene { get; private set; }

    public static void RegisterScene(string name, Action build) { scenes[name] = build; }
    public static void RegisterPrefab(string path, Func<GameObject> build) { prefabBuilders[path] = build; }

    // Builds a prefab asset: it never runs and is never found, and Instantiate clones it.
    public static GameObject Asset(Func<GameObject> build) {
        Building was = building;
        building = Building.Asset;
        try {
            return build();
        } finally {
            building = was;
        }
    }

    internal static GameObject LoadPrefab(string path) {
        GameObject go;
        if (!prefabs.TryGetValue(path, out go) && prefabBuilders.ContainsKey(path)) prefabs[path] = go = Asset(prefabBuilders[path]);
        return go;
    }

    internal static IEnumerable<GameObject> Live() { return objects.Where(g => !g.destroyed).ToList(); }
    public static IEnumerable<GameObject> Objects { get { return Live(); } }

    internal static IEnumerable<GameObject> Tree(GameObject go) {
        yield return go;
        foreach (Transform child in go.transform.children.ToList())
            foreach (GameObject g in Tree(child.gameObject)) yield return g;
    }

    // Loads a scene now: every object not kept by DontDestroyOnLoad goes, then the scene is built
    // whole and its behaviours wake.
    public static void LoadScene(string name) {
        if (!scenes.ContainsKey(name)) throw new ArgumentException("Scene '" + name + "' is not registered");
        foreach (GameObject go in Live().Where(g => !g.transform.root.gameObject.keep)) DestroyNow(go);
        objects.RemoveAll(g => g.destroyed);
        int first = objects.Count;
        ActiveScene = name;
        building = Building.Scene;
        try {
            scenes[name]();
        } finally {
            building = Building.None;
        }
        foreach (GameObject go in objects.Skip(first).ToList()) if (go.activeInHierarchy) Awake(go);
    }

    internal static void RequestScene(string name) { sceneToLoad = name; }

    public static void PressKey(KeyCode key) { keysPressed.Add(key); }
    public static void PressGui(string label) { labelsPressed.Add(label); }
    internal static void Post(Action message) { messages.Add(message); }

    public static void RunSeconds(float seconds) {
        for (int i = 0, n = (int)Math.Round(seconds / FrameTime); i < n; i++) Frame();
    }

    public static void Frame() {
        List<Action> delivered = messages.ToList();
        messages.Clear();
        foreach (Action m in delivered) m();
        Time.Advance(FrameTime);
        keysDown = new HashSet<KeyCode>(keysPressed); keysPressed.Clear();
        labelsDown = new HashSet<string>(labelsPressed); labelsPressed.Clear();

        List<MonoBehaviour> fresh;
        while ((fresh = Running().Where(b => !b.started).ToList()).Count > 0)
            foreach (MonoBehaviour b in fresh) { b.started = true; Call(b, "Start"); }

        fixedAccumulator += Time.deltaTime;
        while (fixedAccumulator >= FixedTime - 1e-6f) {
            fixedAccumulator -= FixedTime;
            Time.inFixedStep = true;
            foreach (MonoBehaviour b in Running()) if (b.started) Call(b, "FixedUpdate");
            foreach (Rigidbody2D body in Live().SelectMany(g => g.components.OfType<Rigidbody2D>()).ToList()) body.Step(FixedTime);
            Time.inFixedStep = false;
        }

        foreach (MonoBehaviour b in Running()) if (b.started) Call(b, "Update");
        foreach (Timer t in invokes.Where(t => t.At <= Time.time).ToList()) {
            invokes.Remove(t);
            if (t.Target != null) Call(t.Target, t.Method);
        }
        foreach (MonoBehaviour b in Running()) if (b.started) Call(b, "LateUpdate");
        GuiLabels.Clear();
        foreach (MonoBehaviour b in Running()) if (b.started) Call(b, "OnGUI");
        labelsDown.Clear();

        foreach (KeyValuePair<Object, float> d in destroys.Where(d => d.Value <= Time.time).ToList()) {
            destroys.Remove(d);
            DestroyNow(d.Key);
        }
        objects.RemoveAll(g => g.destroyed);
        if (sceneToLoad != null) {
            string name = sceneToLoad;
            sceneToLoad = null;
            LoadScene(name);
        }
    }

    static List<MonoBehaviour> Running() {
        return Live().Where(g => g.activeInHierarchy)
            .SelectMany(g => g.components.OfType<MonoBehaviour>())
            .Where(b => b.enabled && !b.destroyed && b.awoken).ToList();
    }

    internal static void Awake(GameObject go) {
        foreach (GameObject g in Tree(go).ToList())
            if (g.activeInHierarchy)
                foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList()) Awake(b);
    }

    internal static void Awake(MonoBehaviour b) {
        if (b.awoken || b.gameObject.isAsset) return;
        b.awoken = true;
        Call(b, "Awake");
    }

    static void Call(MonoBehaviour b, string method) {
        MethodInfo m = FindMethod(b.GetType(), method);
        if (m != null && !b.destroyed) Invoke(m, b, m.GetParameters().Length == 0 ? null : new object[1]);
    }

    // As in Unity, an exception in a script is logged and the frame goes on.
    internal static void Invoke(MethodInfo m, object target, object[] args) {
        try {
            m.Invoke(target, args);
        } catch (TargetInvocationException e) {
            Console.WriteLine("Exception: " + e.InnerException);
        }
    }

    internal static MethodInfo FindMethod(Type type, string name) {
        Dictionary<string, MethodInfo> cache;
        if (!methods.TryGetValue(type, out cache)) methods[type] = cache = new Dictionary<string, MethodInfo>();
        MethodInfo found;
        if (!cache.TryGetValue(name, out found)) {
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1).OrderBy(m => m.GetParameters().Length).FirstOrDefault();
            cache[name] = found;
        }
        return found;
    }

    internal static void Destroy(Object obj, float t) {
        if (!ReferenceEquals(obj, null)) destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
    }

    /// <summary>
    /// No OnDisable or OnDestroy message is sent to the destroyed behaviours, unlike Unity, which
    /// calls OnDestroy on behaviours that had awoken. This also holds for objects removed by
    /// LoadScene.
    /// </summary>
    static void DestroyNow(Object obj) {
        if (obj is Component c) {
            c.destroyed = true;
            c.gameObject.components.Remove(c);
            return;
        }
        if (!(obj is GameObject go) || go.destroyed) return;
        foreach (GameObject g in Tree(go).ToList()) {
            g.destroyed = true;
            foreach (Component comp in g.components) comp.destroyed = true;
        }
        if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
    }

    // Clones a game object with its children and components; fields that pointed inside the original
    // hierarchy point to the clone's own objects.
    internal static Object Clone(Object original, Vector3? position, Quaternion? rotation) {
        GameObject source = original is Component oc ? oc.gameObject : (GameObject)original;
        Dictionary<Object, Object> map = new Dictionary<Object, Object>();
        Building was = building;
        if (building != Building.Asset) building = Building.Scene;
        GameObject root;
        try {
            root = CloneTree(source, null, map);
        } finally {
            building = was;
        }
        foreach (KeyValuePair<Object, Object> pair in map.ToList())
            if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
        if (position.HasValue) root.transform.position = position.Value;
        if (rotation.HasValue) root.transform.rotation = rotation.Value;
        if (building == Building.None && root.activeInHierarchy) Awake(root);
        return map[original];
    }

    static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map) {
        // The copy keeps the source's name, whereas Unity's Instantiate appends "(Clone)" to the
        // name of the root object it returns.
        GameObject copy = new GameObject(source.name) { tag = source.tag };
        copy.SetActive(source.activeSelf);
        map[source] = copy;
        map[source.transform] = copy.transform;
        copy.transform.localPosition = source.transform.localPosition;
        copy.transform.localRotation = source.transform.localRotation;
        copy.transform.localScale = source.transform.localScale;
        if (parent != null) { copy.transform.parent = parent; copy.transform.localPosition = source.transform.localPosition; }
        foreach (Component c in source.components) {
            if (c is Transform) continue;
            Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
            cc.gameObject = copy;
            copy.components.Add(cc);
            map[c] = cc;
        }
        foreach (Transform child in source.transform.children) CloneTree(child.gameObject, copy.transform, map);
        return copy;
    }

    static readonly Type[] engineBases = { typeof(Object), typeof(Component), typeof(MonoBehaviour) };

    // The serialized fields: all fields of the engine's own components, public or [SerializeField]
    // fields of the game's behaviours.
    static void CopyFields(Component from, Component to, Dictionary<Object, Object> map) {
        bool engineType = from.GetType().Assembly == typeof(Object).Assembly;
        for (Type t = from.GetType(); t != null && !engineBases.Contains(t); t = t.BaseType) {
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                // Public fields marked [NonSerialized] are copied here too, while Unity leaves
                // them at their defaults in the clone.
                if (!engineType && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                if (f.IsInitOnly) continue;
                f.SetValue(to, Remap(f.GetValue(from), map));
            }
        }
    }

    static object Remap(object value, Dictionary<Object, Object> map) {
        if (value is Object o) { Object mapped; return map.TryGetValue(o, out mapped) ? mapped : value; }
        if (value is Array a) {
            Array copy = (Array)a.Clone();
            for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(a.GetValue(i), map), i);
            return copy;
        }
        if (value is IList list && value.GetType().IsGenericType) {
            IList copy = (IList)Activator.CreateInstance(value.GetType());
            foreach (object item in list) copy.Add(Remap(item, map));
            return copy;
        }
        // Other reference values, such as an instance of a [Serializable] class, are shared with
        // the original here, whereas Unity gives the clone its own copy.
        return value;
    }
}
}
