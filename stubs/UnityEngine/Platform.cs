// Stands in for Unity's player services: Time, Input/Touch, Screen, Application, PlayerPrefs (file under persistentDataPath), Resources, Debug, SystemInfo.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        internal static Touch[] touchList = new Touch[0];
        static bool held, pendDown, pendUp, down, up;
        public static Vector3 mousePosition { get; private set; }
        /// <summary>
        /// Only button 0 is tracked, so buttons 1 and 2 always give false here, unlike Unity.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;
        public static int touchCount => touchList.Length;
        public static Touch GetTouch(int index) => touchList[index];
        public static Touch[] touches => (Touch[])touchList.Clone();
        internal static void SetMouse(Vector3 p, bool pressed)
        {
            mousePosition = p;
            if (pressed && !held) pendDown = true;
            if (!pressed && held) pendUp = true;
            held = pressed;
        }
        internal static void NextFrame() { down = pendDown; up = pendUp; pendDown = pendUp = false; }
        internal static void Clear() { touchList = new Touch[0]; held = pendDown = pendUp = down = up = false; mousePosition = Vector3.zero; }
    }

    public static class Screen
    {
        public static int width { get; internal set; } = 720;
        public static int height { get; internal set; } = 1280;
        /// <summary>
        /// The size changes at once, and fullscreen and the refresh rate are ignored.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate) { Screen.width = width; Screen.height = height; }
    }

    public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; } = "";
        public static NetworkReachability internetReachability { get; internal set; } = NetworkReachability.NotReachable;
        public static string persistentDataPath
        {
            get
            {
                string p = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
                if (string.IsNullOrEmpty(p)) p = Path.Combine(AppContext.BaseDirectory, "data");
                Directory.CreateDirectory(p);
                return p;
            }
        }
        public static void LoadLevel(string name) { Engine.LoadScene(name); }
        /// <summary>
        /// The URL is only printed; nothing is opened as it would be in Unity.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
        /// <summary>
        /// Writes a black image of Screen size into persistentDataPath, where Unity saves the
        /// rendered frame.
        /// </summary>
        public static void CaptureScreenshot(string filename) { File.WriteAllBytes(Path.Combine(persistentDataPath, filename), Texture2D.BlankPng(Screen.width, Screen.height)); }
        /// <summary>
        /// superSize is ignored, so the image is never enlarged.
        /// </summary>
        public static void CaptureScreenshot(string filename, int superSize) { CaptureScreenshot(filename); }
        internal static void Clear() { loadedLevelName = ""; internetReachability = NetworkReachability.NotReachable; }
    }

    // Kept in memory; written to persistentDataPath/playerprefs.json on Save() (and on OnApplicationQuit), read lazily.
    public static class PlayerPrefs
    {
        class Store { public Dictionary<string, int> ints = new Dictionary<string, int>(); public Dictionary<string, float> floats = new Dictionary<string, float>(); public Dictionary<string, string> strings = new Dictionary<string, string>(); }
        static readonly JsonSerializerOptions sJson = new JsonSerializerOptions { IncludeFields = true };
        static Store sStore;
        static string FilePath => Path.Combine(Application.persistentDataPath, "playerprefs.json");
        static Store S
        {
            get
            {
                if (sStore == null) sStore = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath), sJson) : new Store();
                return sStore;
            }
        }
        static void Remove(string key) { S.ints.Remove(key); S.floats.Remove(key); S.strings.Remove(key); }
        public static int GetInt(string key, int defaultValue = 0) => S.ints.TryGetValue(key, out int v) ? v : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => S.floats.TryGetValue(key, out float v) ? v : defaultValue;
        public static string GetString(string key, string defaultValue = "") => S.strings.TryGetValue(key, out string v) ? v : defaultValue;
        public static void SetInt(string key, int value) { Remove(key); S.ints[key] = value; }
        public static void SetFloat(string key, float value) { Remove(key); S.floats[key] = value; }
        public static void SetString(string key, string value) { Remove(key); S.strings[key] = value; }
        public static void DeleteKey(string key) { Remove(key); }
        public static void DeleteAll() { sStore = new Store(); }
        public static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(S, sJson)); }
        internal static void Reload() { sStore = null; }
    }

    public static class Resources
    {
        static Dictionary<string, TextAsset> sTexts = new Dictionary<string, TextAsset>();
        // A registered asset, else a TextAsset from <output>/Resources/<path>.<any extension>, else null.
        public static Object Load(string path)
        {
            if (Engine.resources.TryGetValue(path, out Object o) && o) return o;
            if (sTexts.TryGetValue(path, out TextAsset t)) return t;
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? ""), name = Path.GetFileName(path);
            if (!Directory.Exists(dir)) return null;
            string file = Directory.GetFiles(dir, name + ".*").Where(f => Path.GetFileNameWithoutExtension(f) == name)
                .OrderBy(f => Array.IndexOf(new[] { ".json", ".txt", ".bytes" }, Path.GetExtension(f)) is int i && i >= 0 ? i : 9).FirstOrDefault();
            if (file == null) return null;
            TextAsset ta = new TextAsset(File.ReadAllBytes(file)) { name = name };
            sTexts[path] = ta;
            return ta;
        }
        public static T Load<T>(string path) where T : Object => Load(path) as T;
        /// <summary>
        /// Nothing is unloaded here, unlike Unity.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation();
        internal static void Clear() { sTexts.Clear(); }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Log?.Invoke(message == null ? "Null" : message.ToString()); }
        /// <summary>
        /// Warnings and errors go to the same sink as plain logs, so their severity is lost, unlike
        /// Unity, which marks them as warnings and errors.
        /// </summary>
        public static void LogWarning(object message) { Log(message); }
        public static void LogError(object message) { Log(message); }
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier => BitConverter.ToString(System.Security.Cryptography.SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName))).Replace("-", "").ToLowerInvariant();
    }
}
