// Stand-in for the rest of the Unity engine that the scripts call: input, screen and camera,
// resources, saved prefs, scene loading, the device (an Android phone), sound, 2D sprites, uGUI text
// and images, and the social platform that a plugin hands in.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine(message);
    }

    public enum KeyCode { Escape }

    /// <summary>One touch (mouse button 0) and the keys; the host presses and releases them.</summary>
    public static class Input
    {
        static bool held, down, up;
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        /// <summary>In screen pixels, from the bottom left.</summary>
        public static Vector3 mousePosition { get; private set; }
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;
        public static bool GetKey(KeyCode key) => keys.Contains(key);

        public static void Press(float x, float y)
        {
            held = down = true;
            mousePosition = new Vector3(x, y, 0);
        }

        public static void Release()
        {
            held = false;
            up = true;
        }

        public static void SetKey(KeyCode key, bool pressed)
        {
            if (pressed) keys.Add(key); else keys.Remove(key);
        }

        internal static void EndFrame() => down = up = false;

        internal static void Reset()
        {
            held = down = up = false;
            keys.Clear();
        }
    }

    public enum ScreenOrientation { Portrait }

    public static class Screen
    {
        public static int width = 900, height = 1440;
        public static ScreenOrientation orientation = ScreenOrientation.Portrait;
    }

    /// <summary>An orthographic camera; rect is the part of the screen it draws to.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public Rect rect = new Rect(0, 0, 1, 1);
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
        float aspect => Screen.width * rect.width / (Screen.height * rect.height);

        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            Vector3 p = transform.position;
            return new Vector3(p.x + (v.x - 0.5f) * 2 * orthographicSize * aspect, p.y + (v.y - 0.5f) * 2 * orthographicSize, p.z + v.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 s) =>
            ViewportToWorldPoint(new Vector3((s.x / Screen.width - rect.x) / rect.width, (s.y / Screen.height - rect.y) / rect.height, s.z));

        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            Vector3 p = transform.position;
            float vx = (w.x - p.x) / (2 * orthographicSize * aspect) + 0.5f, vy = (w.y - p.y) / (2 * orthographicSize) + 0.5f;
            return new Vector3((vx * rect.width + rect.x) * Screen.width, (vy * rect.height + rect.y) * Screen.height, w.z - p.z);
        }
    }

    /// <summary>Hands out what Host.assets holds at a path, the same object for the same path within a world.</summary>
    public static class Resources
    {
        internal static readonly Dictionary<string, Object[]> cache = new Dictionary<string, Object[]>();

        public static T[] LoadAll<T>(string path) where T : Object
        {
            if (!cache.TryGetValue(path, out Object[] found))
            {
                bool outer = Host.building;
                Host.building = true;
                try { cache[path] = found = Host.assets(path); }
                finally { Host.building = outer; }
            }
            return found.OfType<T>().ToArray();
        }

        public static T Load<T>(string path) where T : Object => LoadAll<T>(path).FirstOrDefault();
        public static Object Load(string path) => Load<Object>(path);
    }

    /// <summary>Strings in memory; Save writes them to Host.saveFile where the host names one.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values = new Dictionary<string, string>();
        public static string GetString(string key) => values.TryGetValue(key, out string v) ? v : "";
        public static void SetString(string key, string value) => values[key] = value;
        public static void DeleteKey(string key) => values.Remove(key);

        public static void Save()
        {
            if (Host.saveFile != null) File.WriteAllText(Host.saveFile, JsonSerializer.Serialize(values));
        }

        internal static void Load() => values = Host.saveFile != null && File.Exists(Host.saveFile)
            ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(Host.saveFile))
            : new Dictionary<string, string>();
    }

    public enum RuntimePlatform { Android }

    public static class Application
    {
        /// <summary>The device this game is for.</summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static string version = "1.0";
        public static string identifier = "com.example.game";
        public static void Quit() => Host.quit = true;
    }

    /// <summary>Real figures of this process's managed memory.</summary>
    public static class Profiler
    {
        static uint Clip(long bytes) => (uint)Math.Min(bytes, uint.MaxValue);
        public static uint GetMonoUsedSize() => Clip(GC.GetTotalMemory(false));
        public static uint GetMonoHeapSize() => Clip(Math.Max(GC.GetTotalMemory(false), GC.GetGCMemoryInfo().TotalCommittedBytes));
        public static uint GetTotalAllocatedMemory() => Clip(GC.GetTotalMemory(false));
        public static uint GetTotalReservedMemory() => Clip(Environment.WorkingSet);
    }

    /// <summary>
    /// The phone's side of a Java call: the package name, its versionName (Application.version) and
    /// the flag values; any other call hands back an object standing for what was asked.
    /// </summary>
    public class AndroidJavaObject
    {
        public AndroidJavaObject(string className, params object[] args) { }
        public T Call<T>(string method, params object[] args) => Answer<T>(method);
        public T GetStatic<T>(string field) => Answer<T>(field);
        public T Get<T>(string field) => Answer<T>(field);

        static T Answer<T>(string name) => (T)(name switch
        {
            "getPackageName" => Application.identifier,
            "versionName" => Application.version,
            "GET_ACTIVITIES" => 1,
            _ => (object)new AndroidJavaObject(name),
        });
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    /// <summary>Hands on to Social.Active, the platform a plugin sets.</summary>
    public static class Social
    {
        public static ISocialPlatform Active { get; set; }
        public static ILocalUser localUser => Active.localUser;
        public static void ReportScore(long score, string board, Action<bool> callback) => Active.ReportScore(score, board, callback);
        public static void ShowLeaderboardUI() => Active.ShowLeaderboardUI();
    }

    /// <summary>Blank placeholder art, named by its path.</summary>
    public class Sprite : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    /// <summary>A blank placeholder sound, named by its path.</summary>
    public class AudioClip : Object { }

    /// <summary>Plays nothing aloud; what it plays goes into Host.played.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = clip != null;
            if (isPlaying) Host.played.Add(clip.name);
        }

        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip c) => Host.played.Add(c.name);
    }

    /// <summary>One clip of the given length that ends with the named animation event.</summary>
    public class Animation : MonoBehaviour
    {
        public float length;
        public string endEvent;
        float playing;

        void Update()
        {
            playing += Time.deltaTime;
            if (playing >= length - 0.0001f && endEvent != null)
            {
                string e = endEvent;
                endEvent = null;
                SendMessage(e);
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Loads the scene at the end of the frame.</summary>
        public static void LoadScene(string name) => Host.RequestScene(name);
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, Action<bool> callback);
        void ShowLeaderboardUI();
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color color = Color.black;
    }

    public class Image : Behaviour
    {
        public Color color = Color.white;
    }
}
