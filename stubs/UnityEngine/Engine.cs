// A plain stand-in for Unity's engine services, not the engine: time, input, logging, files, camera and renderers
// that hold their values.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        /// <summary>
        /// deltaTime here is a fixed timeScale / 60, so at scale 1 each frame counts as 1/60 s,
        /// whereas Unity measures the real time the frame took.
        /// </summary>
        public static float deltaTime => timeScale / 60f;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WaitForSecondsRealtime : WaitForSeconds
    {
        public WaitForSecondsRealtime(float seconds) : base(seconds)
        {
        }
    }

    public class WaitForEndOfFrame
    {
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);

        /// <summary>
        /// Draws nothing here, while Unity draws the ray in the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration = 0)
        {
        }
    }

    public static class Application
    {
        public static string persistentDataPath
        {
            get
            {
                string home = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
                if (string.IsNullOrEmpty(home))
                {
                    home = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".config");
                }
                return Directory.CreateDirectory(Path.Combine(home, "unity3d", "Program")).FullName;
            }
        }

        public static void Quit()
        {
            // Only sets Loop.quitting here; Unity's Application.Quit closes the player.
            Loop.quitting = true;
        }
    }

    public static class PlayerPrefs
    {
        internal static Dictionary<string, float> prefs;
        private static string path => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
        private static Dictionary<string, float> Prefs => prefs ??= File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, float>>(File.ReadAllText(path)) : new Dictionary<string, float>();

        public static float GetFloat(string key) => Prefs.TryGetValue(key, out float value) ? value : 0;
        public static void SetFloat(string key, float value) => Prefs[key] = value;
        public static bool HasKey(string key) => Prefs.ContainsKey(key);
        public static void Save() => File.WriteAllText(path, JsonSerializer.Serialize(Prefs));
    }

    public static class JsonUtility
    {
        public static string ToJson(object obj)
        {
            return JsonSerializer.Serialize(obj, obj.GetType(), new JsonSerializerOptions { IncludeFields = true });
        }

        public static T FromJson<T>(string json)
        {
            T obj = (T)RuntimeHelpers.GetUninitializedObject(typeof(T));
            JsonElement root = JsonDocument.Parse(json).RootElement;
            foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (root.TryGetProperty(f.Name, out JsonElement value))
                {
                    f.SetValue(obj, value.Deserialize(f.FieldType));
                }
            }
            return obj;
        }
    }

    public static class Input
    {
        internal static HashSet<string> held = new HashSet<string>();
        internal static HashSet<string> last = new HashSet<string>();
        public static Vector3 mousePosition { get; set; }

        private static bool Has(HashSet<string> keys, string name)
        {
            return name == "Horizontal" ? keys.Contains("LeftArrow") || keys.Contains("RightArrow")
                : name == "Vertical" ? keys.Contains("UpArrow") || keys.Contains("DownArrow")
                : keys.Contains(name);
        }

        public static bool GetButton(string name) => Has(held, name);
        public static bool GetButtonDown(string name) => Has(held, name) && !Has(last, name);
        public static bool GetKey(KeyCode key) => GetButton(key.ToString());
        public static bool GetKeyDown(KeyCode key) => GetButtonDown(key.ToString());

        public static float GetAxis(string name)
        {
            float Key(string k) => held.Contains(k) ? 1 : 0;
            // Gives a raw -1, 0 or 1 from the arrow keys with no smoothing, unlike Unity's
            // GetAxis, which eases toward the pressed value.
            return name == "Horizontal" ? Key("RightArrow") - Key("LeftArrow")
                : name == "Vertical" ? Key("UpArrow") - Key("DownArrow")
                : Key(name);
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public int pixelWidth = 1280;
        public int pixelHeight = 720;

        public static Camera main => Loop.Found<Camera>().FirstOrDefault(c => c.tag == "MainCamera");
        private float halfWidth => orthographicSize * pixelWidth / pixelHeight;

        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 d = p - transform.position;
            // Treats the camera as orthographic and ignores its rotation, unlike Unity, which also
            // handles perspective and rotated cameras.
            return new Vector3(d.x / halfWidth / 2 + 0.5f, d.y / orthographicSize / 2 + 0.5f, d.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            return transform.position + new Vector3((p.x / pixelWidth - 0.5f) * 2 * halfWidth, (p.y / pixelHeight - 0.5f) * 2 * orthographicSize, p.z);
        }
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class AnimationClip : Object
    {
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
        public Sprite sprite;
        public Vector2 size = new Vector2(1, 1);

        internal override string Show() => $"sprite {sprite?.name} {(enabled ? "" : "off ")}{color}";
    }

    public class Light : Behaviour
    {
        public float intensity = 1;

        internal override string Show() => $"light {intensity:F2}";
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;

        internal override string Show() => $"volume {volume:F2}";
    }

    public class Animator : Behaviour
    {
        private readonly SortedDictionary<string, bool> bools = new SortedDictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        internal override string Show() => "animator " + string.Join(" ", bools.Select(b => b.Key + "=" + b.Value));
    }

    public class Animation : Behaviour
    {
        public AnimationClip clip;

        public bool Play()
        {
            return clip;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            Loop.pending = sceneName;
        }
    }
}
