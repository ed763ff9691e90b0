// Stand-in for the services UnityEngine gives the scripts: player prefs, the player's log, mouse
// input, the main camera, 2D hits, sprite renderers and sorting layers, audio, the platform and
// device, and scene loading. A device's vibration and sound are recorded in Engine.Happened for
// the host to show.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Typed int, float and string values, read at first use from the file that PLAYERPREFS_FILE
    /// names (playerprefs.json in the working folder by default) and written by Save.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> store;
        static string filePath;

        /// <summary>
        /// The host's: setting it drops the values in memory, so the next use reads that file.
        /// </summary>
        public static string FilePath
        {
            get { return filePath ?? (filePath = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.json"); }
            set { filePath = value; store = null; }
        }

        static Dictionary<string, object> Store
        {
            get
            {
                if (store != null) return store;
                store = new Dictionary<string, object>();
                if (!File.Exists(FilePath)) return store;
                using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(FilePath)))
                {
                    foreach (JsonProperty p in doc.RootElement.GetProperty("int").EnumerateObject()) store[p.Name] = p.Value.GetInt32();
                    foreach (JsonProperty p in doc.RootElement.GetProperty("float").EnumerateObject()) store[p.Name] = p.Value.GetSingle();
                    foreach (JsonProperty p in doc.RootElement.GetProperty("string").EnumerateObject()) store[p.Name] = p.Value.GetString();
                }
                return store;
            }
        }

        // A missing key, or one stored as another type, gives the default, as in Unity.
        static T Get<T>(string key, T defaultValue) { return Store.TryGetValue(key, out object v) && v is T t ? t : defaultValue; }

        public static int GetInt(string key) { return Get(key, 0); }
        public static float GetFloat(string key) { return Get(key, 0f); }
        public static string GetString(string key) { return Get(key, string.Empty); }
        public static void SetInt(string key, int value) { Store[key] = value; }
        public static void SetFloat(string key, float value) { Store[key] = value; }
        public static void SetString(string key, string value) { Store[key] = value; }
        public static bool HasKey(string key) { return Store.ContainsKey(key); }

        public static void Save()
        {
            Dictionary<string, Dictionary<string, object>> file = new Dictionary<string, Dictionary<string, object>>
            {
                { "int", Store.Where(p => p.Value is int).ToDictionary(p => p.Key, p => p.Value) },
                { "float", Store.Where(p => p.Value is float).ToDictionary(p => p.Key, p => p.Value) },
                { "string", Store.Where(p => p.Value is string).ToDictionary(p => p.Key, p => p.Value) },
            };
            File.WriteAllText(FilePath, JsonSerializer.Serialize(file, new JsonSerializerOptions { WriteIndented = true }));
        }
    }

    /// <summary>
    /// Appends to the player's log file (PLAYER_LOG, Player.log by default), not to the console
    /// that shows the game.
    /// </summary>
    public static class Debug
    {
        static StreamWriter log;

        public static void Log(object message) { Write(message); }
        public static void LogError(object message) { Write("Error: " + message); }
        public static void LogException(Exception exception) { Write("Exception: " + exception); }

        static void Write(object line)
        {
            if (log == null)
                log = new StreamWriter(Environment.GetEnvironmentVariable("PLAYER_LOG") ?? "Player.log", true) { AutoFlush = true };
            log.WriteLine(line);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeFieldAttribute : Attribute { }

    /// <summary>
    /// Only the left button, which the host holds or releases frame by frame.
    /// </summary>
    public static class Input
    {
        public static Vector3 mousePosition { get; set; }
        /// <summary>The host's: the left button is held during this frame.</summary>
        public static bool mouseHeld;
        static bool wasHeld;

        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseHeld && !wasHeld; }
        public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && !mouseHeld && wasHeld; }

        internal static void EndFrame() { wasHeld = mouseHeld; }
    }

    /// <summary>
    /// Screen units are world units here.
    /// </summary>
    public class Camera : Behaviour
    {
        public static Camera main
        {
            get { return GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>(); }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
    }

    public class Collider2D : Behaviour { }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        /// <summary>
        /// Every active box collider whose world box holds the start point, in hierarchy order.
        /// </summary>
        public static RaycastHit2D[] LinecastAll(Vector2 start, Vector2 end)
        {
            return Engine.Objects().Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<BoxCollider2D>())
                .Where(b => b.enabled && Holds(b, start)).Select(b => new RaycastHit2D { collider = b }).ToArray();
        }

        static bool Holds(BoxCollider2D box, Vector2 point)
        {
            Vector3 c = box.transform.position, s = box.transform.lossyScale;
            return Math.Abs(point.x - c.x) * 2 <= Math.Abs(box.size.x * s.x) && Math.Abs(point.y - c.y) * 2 <= Math.Abs(box.size.y * s.y);
        }
    }

    public class SpriteRenderer : Component
    {
        public int sortingLayerID;
        public string sortingLayerName = "Default";
        public int sortingOrder;
    }

    /// <summary>
    /// The sorting layers from back to front; a layer's value is its place in that order. The
    /// scenes here use only "Default", whose ID is 0.
    /// </summary>
    public struct SortingLayer
    {
        static readonly int[] ids = { 0 };

        public static int GetLayerValueFromID(int id) { return Array.IndexOf(ids, id); }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;

        /// <summary>
        /// A device's sound: recorded for the host, muted when the volume is zero.
        /// </summary>
        public void Play() { Engine.Happened.Add("sound " + clip.name.Split('/').Last() + (volume == 0 ? " (muted)" : "")); }
    }

    public enum RuntimePlatform { LinuxPlayer, IPhonePlayer }

    public static class Application
    {
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
    }

    public static class Screen
    {
        /// <summary>A desktop screen's dpi.</summary>
        public static float dpi { get { return 96f; } }
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier { get { return Environment.MachineName; } }
    }

    public static class Handheld
    {
        /// <summary>A device's vibration: recorded for the host.</summary>
        public static void Vibrate() { Engine.Happened.Add("vibrate"); }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// The scene is loaded at the end of the frame: the old scene's objects end and the
        /// host's scene builder builds the new one.
        /// </summary>
        public static void LoadScene(string sceneName) { Engine.pendingScene = sceneName; }
    }
}
