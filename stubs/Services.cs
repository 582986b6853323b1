// Stand-in for the Unity engine (UnityEngine): not Unity. Time, logging, input, PlayerPrefs kept in a file,
// the application, scene loading, and WWW requests sent to a base address on this machine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// These are plain fields the host may set, with deltaTime 0.02 unless changed. In Unity
        /// they are measured by the engine, and deltaTime and time are read-only.
        /// </summary>
        public static float deltaTime = 0.02f, time, timeScale = 1;
    }

    public static class Debug
    {
        /// <summary>Whether the engine's log goes to standard error; the host may silence it.</summary>
        public static bool Enabled = true;
        static void Write(string kind, object m) { if (Enabled) Console.Error.WriteLine(kind + m); }
        public static void Log(object m) => Write("[log] ", m);
        public static void LogWarning(object m) => Write("[warning] ", m);
        public static void LogError(object m) => Write("[error] ", m);
        public static void LogException(Exception e) => Write("[exception] ", e);
    }

    public enum KeyCode { None, Escape, Space, Return, Mouse0 }

    /// <summary>Mouse and keys as the host's commands set them for the next frame.</summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static readonly bool[] mouseDown = new bool[3], mouseUp = new bool[3];
        public static Vector3 mousePosition;
        public static bool GetKeyDown(KeyCode k) => down.Contains(k);
        public static bool GetMouseButtonDown(int b) => mouseDown[b];
        public static bool GetMouseButtonUp(int b) => mouseUp[b];
        public static void PressKey(KeyCode k) => down.Add(k);
        public static void ReleaseKey(KeyCode k) => up.Add(k);
        public static void PressMouse(int b) => mouseDown[b] = true;
        public static void ReleaseMouse(int b) => mouseUp[b] = true;
        internal static void EndFrame()
        {
            down.Clear(); up.Clear();
            for (int i = 0; i < 3; i++) { mouseDown[i] = false; mouseUp[i] = false; }
        }
    }

    /// <summary>Key-value store kept in a JSON file (PlayerPrefs.FilePath), read at first use and written on Save.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, JsonElement> values;
        static string path;
        public static string FilePath
        {
            get => path ?? (path = Environment.GetEnvironmentVariable("FARM_PREFS") ?? Path.Combine(Environment.CurrentDirectory, "playerprefs.json"));
            set { path = value; values = null; }
        }
        static Dictionary<string, JsonElement> Values
        {
            get
            {
                if (values != null) return values;
                values = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath)) : new Dictionary<string, JsonElement>();
                return values;
            }
        }
        static void Set<T>(string k, T v) => Values[k] = JsonSerializer.SerializeToElement(v);
        public static void SetInt(string k, int v) => Set(k, v);
        public static void SetFloat(string k, float v) => Set(k, v);
        public static void SetString(string k, string v) => Set(k, v ?? "");
        public static int GetInt(string k, int d = 0) => Values.TryGetValue(k, out var v) && v.ValueKind == JsonValueKind.Number && v.TryGetInt32(out var i) ? i : d;
        public static float GetFloat(string k, float d = 0) => Values.TryGetValue(k, out var v) && v.ValueKind == JsonValueKind.Number ? v.GetSingle() : d;
        public static string GetString(string k, string d = "") => Values.TryGetValue(k, out var v) && v.ValueKind == JsonValueKind.String ? v.GetString() : d;
        public static bool HasKey(string k) => Values.ContainsKey(k);
        /// <summary>
        /// Only this call writes the file. Unity also writes PlayerPrefs when the application
        /// quits, which Application.Quit here does not do.
        /// </summary>
        public static void Save()
        {
            if (values == null) return;
            var dir = Path.GetDirectoryName(Path.GetFullPath(FilePath));
            Directory.CreateDirectory(dir);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(values));
        }
    }


    public static class Application
    {
        public static int targetFrameRate = -1;
        /// <summary>Set by Application.Quit; the host ends its loop.</summary>
        public static bool QuitRequested;
        /// <summary>
        /// Only prints the address. Unity opens it in the browser or in the app that handles it.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("[open url] " + url);
        public static void Quit() { Console.WriteLine("[quit] the game asked to quit"); QuitRequested = true; }
    }

    public static class SleepTimeout { public const int NeverSleep = -1, SystemSetting = -2; }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 720 by 1280 unless the host sets them. In Unity these give the real screen or
        /// window size and are read-only.
        /// </summary>
        public static int width = 720, height = 1280;
        public static int sleepTimeout = SleepTimeout.SystemSetting;
    }

    /// <summary>Unity's JSON: public and [SerializeField] fields of [Serializable] types, lists and arrays.</summary>
    public static class JsonUtility
    {
        public static string ToJson(object obj) => ToJson(obj, false);
        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null) return "";
            using var ms = new MemoryStream();
            using (var w = new Utf8JsonWriter(ms, new JsonWriterOptions { Indented = prettyPrint })) UnityJson.WriteObject(w, obj);
            return Encoding.UTF8.GetString(ms.ToArray());
        }
        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));
        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json)) return null;
            var obj = Activator.CreateInstance(type, true);
            FromJsonOverwrite(json, obj);
            return obj;
        }
        public static void FromJsonOverwrite(string json, object obj)
        {
            using var doc = JsonDocument.Parse(json);
            if (doc.RootElement.ValueKind != JsonValueKind.Object) throw new ArgumentException("JSON must represent an object type.");
            UnityJson.ReadInto(doc.RootElement, obj);
        }
    }

    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string name, string value) => fields.Add(new KeyValuePair<string, string>(name, value ?? ""));
        public byte[] data => Encoding.UTF8.GetBytes(string.Join("&", fields.Select(f => Uri.EscapeDataString(f.Key) + "=" + Uri.EscapeDataString(f.Value))));
    }

    /// <summary>
    /// A real HTTP request, made at once. Every request goes to WWW.BaseAddress (a setting, environment
    /// FARM_WEB_BASE, on this machine by default), keeping the path and the query of the address the game asks for.
    /// </summary>
    public class WWW : IDisposable
    {
        public static string BaseAddress = Environment.GetEnvironmentVariable("FARM_WEB_BASE") ?? "http://127.0.0.1:8765";
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };
        public string url { get; }
        public string error { get; private set; }
        public byte[] bytes { get; private set; }
        /// <summary>
        /// Always true, since the constructor waits for the answer. Unity's WWW downloads in the
        /// background, and isDone turns true later.
        /// </summary>
        public bool isDone => true;
        public string text => bytes == null ? "" : Encoding.UTF8.GetString(bytes);
        /// <summary>
        /// Returns a new blank 8 by 8 texture each time, whatever was downloaded. Unity's WWW
        /// decodes the downloaded bytes as an image.
        /// </summary>
        public Texture2D texture => new Texture2D(8, 8);

        public WWW(string url) : this(url, (byte[])null) { }
        public WWW(string url, WWWForm form) : this(url, form.data) { }
        public WWW(string url, byte[] postData)
        {
            this.url = url;
            try
            {
                var target = Redirect(url);
                using var request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, target);
                if (postData != null)
                {
                    request.Content = new ByteArrayContent(postData);
                    request.Content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/x-www-form-urlencoded");
                }
                using var response = client.Send(request);
                bytes = response.Content.ReadAsByteArrayAsync().Result;
                if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e) { error = e.GetBaseException().Message; bytes = new byte[0]; }
        }

        /// <summary>The address on this machine that stands for the one the game asks for.</summary>
        public static string Redirect(string url)
        {
            var u = new Uri(url);
            return BaseAddress.TrimEnd('/') + u.PathAndQuery;
        }

        public void Dispose() { }
    }
}

namespace UnityEngine.SceneManagement
{

    public static class SceneManager
    {
        /// <summary>Asks the engine to build the scene again (through Engine.SceneBuilder) at the end of this frame.</summary>
        public static void LoadScene(int index) => Engine.sceneToLoad = index;
    }
}
