// Stand-in for the Unity engine's runtime services and built-in components (UnityEngine): time,
// input, the Android device, saved preferences, resources, debug output, 2D physics bodies,
// animators, audio sources, renderers and the sign-in service. Plain objects: nothing is drawn or
// heard, and only what the game's scripts and the host call is here.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine {

// Time follows the simulated frames, never the wall clock, so runs repeat.
public static class Time {
    static float scaledDelta, unscaledDelta;
    internal static bool inFixedStep;
    public static float timeScale = 1f;
    public static float deltaTime { get { return inFixedStep ? fixedDeltaTime * timeScale : scaledDelta; } }
    public static float unscaledDeltaTime { get { return unscaledDelta; } }
    public static float fixedDeltaTime { get { return Engine.FixedTime; } }
    public static float time { get; private set; }
    public static float realtimeSinceStartup { get; private set; }

    internal static void Advance(float frame) {
        unscaledDelta = frame;
        scaledDelta = frame * timeScale;
        time += scaledDelta;
        realtimeSinceStartup += frame;
    }
}

public static class Debug {
    public static void Log(object message) { Console.WriteLine(message); }
    public static void LogWarning(object message) { Console.WriteLine(message); }
}

public enum RuntimePlatform { OSXEditor, IPhonePlayer, Android }

public static class Application {
    public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
    public static bool isPlaying { get { return true; } }
    public static int targetFrameRate = -1;
    public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
}

public enum KeyCode { Escape }

public static class Input {
    public static bool multiTouchEnabled = true;
    // True in the one frame after the host pressed the key.
    public static bool GetKeyDown(KeyCode key) { return Engine.keysDown.Contains(key); }
}

public static class Screen {
    public static int width { get { return 640; } }
    public static int height { get { return 1136; } }
}

public static class SystemInfo {
    public static string deviceUniqueIdentifier { get { return Environment.MachineName; } }
}

// Kept in memory for the run.
public static class PlayerPrefs {
    static Dictionary<string, object> values = new Dictionary<string, object>();
    public static int GetInt(string key) { return GetInt(key, 0); }
    public static int GetInt(string key, int defaultValue) { object v; return values.TryGetValue(key, out v) && v is int i ? i : defaultValue; }
    public static void SetInt(string key, int value) { values[key] = value; }
    public static string GetString(string key) { return GetString(key, ""); }
    public static string GetString(string key, string defaultValue) { object v; return values.TryGetValue(key, out v) && v is string s ? s : defaultValue; }
    public static void SetString(string key, string value) { values[key] = value; }
    public static void DeleteAll() { values.Clear(); }
}

public static class Resources {
    public static Object Load(string path) { return Engine.LoadPrefab(path); }
}

public static class Gizmos {
    public static Color color;
    public static List<KeyValuePair<Vector3, Vector3>> Lines = new List<KeyValuePair<Vector3, Vector3>>();
    public static void DrawLine(Vector3 from, Vector3 to) { Lines.Add(new KeyValuePair<Vector3, Vector3>(from, to)); }
}

public static class GUI {
    // True in the frame after the host pressed the button with that label; the label is kept as drawn.
    public static bool Button(Rect position, string text) { Engine.GuiLabels.Add(text); return Engine.labelsDown.Contains(text); }
}

[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
[AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }

public sealed class Sprite : Object { }
public sealed class Font : Object { }
public class Material { public Vector2 mainTextureOffset; }

public class Renderer : Component { public Material material = new Material(); }
public class SpriteRenderer : Renderer { public Color color = Color.white; public Sprite sprite; }
public sealed class CanvasGroup : Component { public float alpha = 1f; }
public class Collider2D : Behaviour { }

public class Collision2D {
    public Collision2D(Collider2D collider) { this.collider = collider; }
    public Collider2D collider { get; private set; }
    public GameObject gameObject { get { return collider.gameObject; } }
    public Transform transform { get { return collider.transform; } }
}

public sealed class Camera : Behaviour {
    public static Camera main {
        get { GameObject go = GameObject.FindGameObjectWithTag("MainCamera"); return go == null ? null : go.GetComponent<Camera>(); }
    }
}

// Integrated each fixed step under gravity; the host delivers collisions.
public sealed class Rigidbody2D : Component {
    public static readonly Vector2 gravity = new Vector2(0, -9.81f);
    public Vector2 velocity;
    public float angularVelocity;
    public float mass = 1f;
    public float gravityScale = 1f;
    Vector2 force;

    public Vector2 position {
        get { return new Vector2(transform.position.x, transform.position.y); }
        set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
    }

    public void AddForce(Vector2 f) { force = force + f; }

    internal void Step(float dt) {
        velocity = velocity + (force * (1f / mass) + gravity * gravityScale) * dt;
        force = Vector2.zero;
        position = position + velocity * dt;
    }
}

// Keeps the state played or triggered last, so the host can show it.
public sealed class Animator : Behaviour {
    public string state = "";
    public void Play(string stateName) { state = stateName; }
    public void SetTrigger(string name) { state = name; }
}

public sealed class AudioSource : Behaviour {
    public bool mute;
    public float volume = 1f;
    public bool isPlaying { get; private set; }
    public void Play() { isPlaying = true; }
    public void Stop() { isPlaying = false; }
    public void Pause() { isPlaying = false; }
}

public sealed class ParticleSystem : Component {
    public float time;
    public void Simulate(float t, bool withChildren, bool restart) { time = restart ? t : time + t; }
}

// The sign-in stand-in: a local player is signed in and reported scores are kept.
public static class Social {
    static LocalUser user = new LocalUser();
    static Dictionary<string, long> boards = new Dictionary<string, long>();
    public static ILocalUser localUser { get { return user; } }

    public static void ReportScore(long score, string board, Action<bool> callback) {
        long best;
        if (!boards.TryGetValue(board, out best) || score > best) boards[board] = score;
        callback(true);
    }

    public static void ShowLeaderboardUI() {
        foreach (KeyValuePair<string, long> b in boards) Console.WriteLine("Leaderboard " + b.Key + ": " + user.id + " " + b.Value);
    }

    class LocalUser : ILocalUser {
        public string id { get { return SystemInfo.deviceUniqueIdentifier; } }
        public bool authenticated { get; private set; }
        public IUserProfile[] friends { get { return new IUserProfile[0]; } }
        public void Authenticate(Action<bool> callback) { authenticated = true; callback(true); }
        public void LoadFriends(Action<bool> callback) { callback(true); }
    }
}

// The Android bridge: a Java object is a plain C# object in stubs/, reached by reflection.
public class AndroidJavaObject : IDisposable {
    protected object target;
    protected AndroidJavaObject() { }
    public AndroidJavaObject(object javaSide) { target = javaSide; }

    public void Call(string methodName, params object[] args) { Invoke(methodName, args); }
    public T Call<T>(string methodName, params object[] args) { return (T)Invoke(methodName, args); }

    object Invoke(string methodName, object[] args) {
        return target.GetType().GetMethod(methodName).Invoke(target, args);
    }

    public void Dispose() { }
}

public class AndroidJavaClass : AndroidJavaObject {
    static readonly Dictionary<string, Type> classes = new Dictionary<string, Type> {
        { "com.unity3d.player.UnityPlayer", typeof(UnityPlayer) } };
    readonly Type type;

    public AndroidJavaClass(string className) { type = classes[className]; }

    public T GetStatic<T>(string fieldName) {
        object value = type.GetProperty(fieldName).GetValue(null);
        return typeof(T) == typeof(AndroidJavaObject) && !(value is AndroidJavaObject) ? (T)(object)new AndroidJavaObject(value) : (T)value;
    }
}
}

namespace UnityEngine.SocialPlatforms {
    public interface IUserProfile { string id { get; } }
    public interface ILocalUser : IUserProfile {
        bool authenticated { get; }
        IUserProfile[] friends { get; }
        void Authenticate(Action<bool> callback);
        void LoadFriends(Action<bool> callback);
    }
}

namespace UnityEngine.SceneManagement {
    public static class SceneManager {
        // Happens at the end of the frame.
        public static void LoadScene(string sceneName) { Engine.RequestScene(sceneName); }
    }
}

namespace UnityEngine.EventSystems {
    public class PointerEventData { }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
}

// Unity's Java player class: its activity answers the device's language, and UnitySendMessage
// reaches a game object on the next frame, as Unity delivers it.
public static class UnityPlayer {
    public static Activity currentActivity { get; } = new Activity();

    public static void UnitySendMessage(string gameObjectName, string methodName, string message) {
        UnityEngine.Engine.Post(() => {
            UnityEngine.GameObject go = UnityEngine.GameObject.Find(gameObjectName);
            if (go == null) UnityEngine.Debug.LogWarning("UnitySendMessage: no object " + gameObjectName);
            else go.SendMessage(methodName, message);
        });
    }

    public class Activity {
        // The machine's LANG, such as zh_CN from zh_CN.UTF-8; empty when unset.
        public string getDeviceLanguage() {
            string lang = Environment.GetEnvironmentVariable("LANG") ?? "";
            int dot = lang.IndexOf('.');
            return dot < 0 ? lang : lang.Substring(0, dot);
        }
    }
}
