// A plain stand-in for the Unity engine API, written for this project: Input (fed by the host),
// Time (virtual), Application, PlayerPrefs (kept in a file), Resources (files and host prefabs),
// TextAsset and WWW (a real HTTP GET).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Stationary = 2,
        Ended = 3,
        Canceled = 4
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public float deltaTime { get; set; }
        public TouchPhase phase { get; set; }
    }

    // Everything here is what the host set through EngineHost.
    public static class Input
    {
        internal static readonly HashSet<int> mouseHeld = new HashSet<int>();
        internal static readonly HashSet<int> mousePressed = new HashSet<int>();
        internal static readonly HashSet<int> mouseDown = new HashSet<int>();
        internal static readonly HashSet<string> buttonHeld = new HashSet<string>();
        internal static readonly HashSet<string> buttonPressed = new HashSet<string>();
        internal static readonly HashSet<string> buttonReleased = new HashSet<string>();
        internal static readonly HashSet<string> buttonDown = new HashSet<string>();
        internal static readonly HashSet<string> buttonUp = new HashSet<string>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static Touch[] touches { get { return EngineHost.Touches ?? new Touch[0]; } }
        public static int touchCount { get { return touches.Length; } }
        public static Touch GetTouch(int index) { return touches[index]; }

        // The first touch's position while there are touches.
        public static Vector3 mousePosition
        {
            get { return touchCount > 0 ? (Vector3)touches[0].position : EngineHost.MousePosition; }
        }

        public static bool GetMouseButton(int button) { return mouseHeld.Contains(button); }
        public static bool GetMouseButtonDown(int button) { return mouseDown.Contains(button); }
        /// <summary>
        /// A button name that was never pressed just gives false in this stub, while Unity throws
        /// an ArgumentException for a button not defined in the Input Manager.
        /// </summary>
        public static bool GetButtonDown(string buttonName) { return buttonDown.Contains(buttonName); }
        public static bool GetButtonUp(string buttonName) { return buttonUp.Contains(buttonName); }

        public static float GetAxis(string axisName)
        {
            float value;
            // An axis the host never set reads 0 in this stub, unlike Unity, which throws an
            // ArgumentException for an axis not set up in the Input Manager.
            return axes.TryGetValue(axisName, out value) ? value : 0f;
        }

        // Presses and releases made since the last frame count as "down"/"up" during this one.
        internal static void BeginFrame()
        {
            mouseDown.UnionWith(mousePressed);
            mousePressed.Clear();
            buttonDown.UnionWith(buttonPressed);
            buttonPressed.Clear();
            buttonUp.UnionWith(buttonReleased);
            buttonReleased.Clear();
        }

        internal static void EndFrame()
        {
            mouseDown.Clear();
            buttonDown.Clear();
            buttonUp.Clear();
        }

        internal static void Clear()
        {
            EndFrame();
            mouseHeld.Clear();
            mousePressed.Clear();
            buttonHeld.Clear();
            buttonPressed.Clear();
            buttonReleased.Clear();
            axes.Clear();
        }
    }

    // Game time, advanced by EngineHost.DeltaTime each frame; realtimeSinceStartup is the same clock.
    public static class Time
    {
        public static float time { get { return (float)Scene.time; } }
        public static float deltaTime { get; internal set; }
        public static float realtimeSinceStartup { get { return (float)Scene.time; } }
    }

    public enum RuntimePlatform
    {
        IPhonePlayer = 8,
        Android = 11
    }

    public enum SystemLanguage
    {
        English = 10
    }

    // Done once the level load it stands for has happened.
    public sealed class AsyncOperation
    {
        internal AsyncOperation()
        {
        }

        /// <summary>
        /// Internal in this stub, so scripts cannot read it, unlike Unity, where
        /// AsyncOperation.isDone is public.
        /// </summary>
        internal bool isDone { get; set; }
    }

    public static class Application
    {
        public static string loadedLevelName { get { return Scene.levelName; } }
        /// <summary>
        /// Fixed at Android in this stub, whereas Unity reports the platform the player is actually
        /// running on.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        /// <summary>
        /// Fixed at English in this stub; Unity reports the language of the operating system.
        /// </summary>
        public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }
        public static string dataPath { get { return EngineHost.DataPath; } }

        // The scene is replaced at the end of the current frame.
        public static void LoadLevel(string name)
        {
            Scene.pendingLevel = name;
        }

        public static AsyncOperation LoadLevelAsync(string levelName)
        {
            AsyncOperation op = new AsyncOperation();
            // Unlike Unity, nothing loads in the background here: this queues the same
            // end-of-frame scene swap as LoadLevel, and the returned operation just waits for it.
            Scene.pendingLevel = levelName;
            Scene.pendingOperations.Add(op);
            return op;
        }
    }

    // Kept in the file EngineHost.PlayerPrefsPath, one "key<TAB>type<TAB>value" line each (type i
    // or s; backslash, tab and line breaks escaped), read when first used and written on every Set.
    // Without a path they live in memory only.
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;

        public static int GetInt(string key)
        {
            object v;
            return Values.TryGetValue(key, out v) && v is int i ? i : 0;
        }

        public static string GetString(string key)
        {
            object v;
            return Values.TryGetValue(key, out v) && v is string s ? s : "";
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            Save();
        }

        public static void SetString(string key, string value)
        {
            Values[key] = value ?? "";
            Save();
        }

        // Forgets the cache; the next use reads the file again.
        internal static void Drop()
        {
            values = null;
        }

        static Dictionary<string, object> Values
        {
            get
            {
                if (values == null)
                    values = Load();
                return values;
            }
        }

        static Dictionary<string, object> Load()
        {
            Dictionary<string, object> loaded = new Dictionary<string, object>();
            string path = EngineHost.PlayerPrefsPath;
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
                return loaded;
            foreach (string line in File.ReadAllLines(path))
            {
                string[] parts = line.Split('\t');
                if (parts.Length != 3)
                    continue;
                string key = Unescape(parts[0]), value = Unescape(parts[2]);
                if (parts[1] == "i")
                    loaded[key] = int.Parse(value, CultureInfo.InvariantCulture);
                else
                    loaded[key] = value;
            }
            return loaded;
        }

        static void Save()
        {
            string path = EngineHost.PlayerPrefsPath;
            if (string.IsNullOrEmpty(path))
                return;
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, object> kv in values)
            {
                bool isInt = kv.Value is int;
                string value = isInt ? ((int)kv.Value).ToString(CultureInfo.InvariantCulture) : (string)kv.Value;
                sb.Append(Escape(kv.Key)).Append('\t').Append(isInt ? "i" : "s").Append('\t').Append(Escape(value)).Append('\n');
            }
            string dir = Path.GetDirectoryName(Path.GetFullPath(path));
            Directory.CreateDirectory(dir);
            File.WriteAllText(path, sb.ToString());
        }

        static string Escape(string s)
        {
            return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        }

        static string Unescape(string s)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '\\' && i + 1 < s.Length)
                {
                    char n = s[++i];
                    sb.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
                }
                else
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }
    }

    public static class Resources
    {
        static readonly string[] extensions = { "", ".bytes", ".txt", ".json" };

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        // First a prefab from EngineHost.PrefabProvider, then a file under EngineHost.ResourcesPath
        // (the path as is or with .bytes, .txt or .json) as a TextAsset; otherwise null.
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (EngineHost.PrefabProvider != null)
            {
                GameObject prefab = EngineHost.PrefabProvider(path);
                if (prefab != null && systemTypeInstance.IsInstanceOfType(prefab))
                    return prefab;
            }
            if (string.IsNullOrEmpty(EngineHost.ResourcesPath) || !systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
                return null;
            foreach (string ext in extensions)
            {
                string file = Path.Combine(EngineHost.ResourcesPath, path + ext);
                if (File.Exists(file))
                    return new TextAsset(Path.GetFileNameWithoutExtension(path), File.ReadAllBytes(file));
            }
            return null;
        }
    }

    public class TextAsset : Object
    {
        readonly byte[] data;

        internal TextAsset(string name, byte[] data)
        {
            this.name = name;
            this.data = data;
        }

        public byte[] bytes { get { return data; } }

        // The bytes as UTF-8, without a byte order mark.
        public string text
        {
            get
            {
                int skip = data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(data, skip, data.Length - skip);
            }
        }
    }

    // A real HTTP GET through HttpClient with the default proxy. A coroutine that yields it waits
    // (blocking the frame, at most 15 s) until it is done, so runs stay deterministic.
    public sealed class WWW
    {
        static readonly TimeSpan timeout = TimeSpan.FromSeconds(15);
        readonly object gate = new object();
        readonly Task task;
        bool done;
        string errorText;
        string body = "";

        public WWW(string url)
        {
            task = Task.Run(() => Fetch(url));
        }

        internal bool isDone { get { lock (gate) return done; } }

        // Null on success; otherwise the network error or the HTTP status.
        public string error { get { lock (gate) return errorText; } }

        public string text { get { lock (gate) return body; } }

        // Like Unity: URL-escaped, with spaces as '+'.
        public static string EscapeURL(string s)
        {
            return WebUtility.UrlEncode(s);
        }

        internal void Wait()
        {
            try
            {
                task.Wait(timeout);
            }
            catch (AggregateException)
            {
            }
            Finish("timeout", "");
        }

        async Task Fetch(string url)
        {
            try
            {
                using (HttpClient client = new HttpClient())
                {
                    client.Timeout = timeout;
                    using (HttpResponseMessage response = await client.GetAsync(url).ConfigureAwait(false))
                    {
                        string content = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                        if (response.IsSuccessStatusCode)
                            Finish(null, content);
                        else
                            Finish((int)response.StatusCode + " " + response.ReasonPhrase, content);
                    }
                }
            }
            catch (Exception e)
            {
                Finish(e.Message, "");
            }
        }

        // The first outcome counts.
        void Finish(string error, string text)
        {
            lock (gate)
            {
                if (done)
                    return;
                errorText = error;
                body = text ?? "";
                done = true;
            }
        }
    }
}
