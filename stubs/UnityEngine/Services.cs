// Stand-in for the engine's services: Resources (registered prefab builders), Application (levels, URLs), PlayerPrefs (a plain file), Input, Debug.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Func<GameObject>> builders = new Dictionary<string, Func<GameObject>>();
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static void Register(string path, Func<GameObject> builder) { builders[path] = builder; assets.Remove(path); }

        public static Object Load(string path)
        {
            if (assets.TryGetValue(path, out var a)) return a;
            string name = path.Substring(path.LastIndexOf('/') + 1);
            if (!builders.ContainsKey(path) && path.StartsWith("Materials/")) return assets[path] = new Material(name);
            // Unlike Unity, which returns null for a path with no asset, every path gives an
            // object here: a new Material under Materials/ when no builder is registered,
            // otherwise a GameObject asset, and either is cached per path.
            return assets[path] = new GameObject(name, true) { builder = builders.GetValueOrDefault(path) };
        }

        /// <summary>
        /// Empty here, where Unity frees assets that nothing references.
        /// </summary>
        public static void UnloadUnusedAssets() { }

        internal static Object Build(Object original, Vector3? position, Quaternion? rotation)
        {
            if (!(original is GameObject { isAsset: true } asset)) throw new NotSupportedException("Instantiate of " + original);
            return Engine.Build(() =>
            {
                var root = asset.builder != null ? asset.builder() : new GameObject();
                root.name = asset.name + "(Clone)";
                if (position != null) root.transform.position = position.Value;
                if (rotation != null) root.transform.rotation = rotation.Value;
                return root;
            });
        }
    }

    public static class Application
    {
        static readonly Dictionary<string, Action> levels = new Dictionary<string, Action>();
        public static string loadedLevelName { get; internal set; } = "";
        public static string lastURL;

        public static void RegisterLevel(string name, Action builder) => levels[name] = builder;

        public static void LoadLevel(string name)
        {
            if (Engine.inFrame) Engine.pendingLevel = name;
            else Load(name);
        }

        internal static void Load(string name)
        {
            if (!levels.TryGetValue(name, out var builder)) { Debug.LogWarning("Level '" + name + "' couldn't be loaded"); return; }
            Engine.DestroyAll();
            loadedLevelName = name;
            Engine.Build(() => { builder(); return 0; });
        }

        public static void OpenURL(string url)
        {
            Debug.Log("[url] " + url);
            lastURL = url;
        }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static PlayerPrefs() => Load();
        static string File => Environment.GetEnvironmentVariable("GAME_PREFS");

        internal static void Load()
        {
            values.Clear();
            if (string.IsNullOrEmpty(File) || !System.IO.File.Exists(File)) return;
            foreach (var line in System.IO.File.ReadAllLines(File))
            {
                var p = line.Split('\t', 3);
                if (p.Length < 3) continue;
                values[p[0]] = p[1] == "i" ? int.Parse(p[2]) : JsonSerializer.Deserialize<string>(p[2]);
            }
        }

        public static void Save()
        {
            if (string.IsNullOrEmpty(File)) return;
            System.IO.File.WriteAllLines(File, values.Select(kv => kv.Key + "\t" + (kv.Value is int i ? "i\t" + i : "s\t" + JsonSerializer.Serialize((string)kv.Value))));
        }

        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static string GetString(string key) => values.TryGetValue(key, out var v) && v is string s ? s : "";
        /// <summary>
        /// Every Set and Delete here writes the whole file at once, while Unity keeps the values in
        /// memory until Save or quitting.
        /// </summary>
        public static void SetInt(string key, int value) { values[key] = value; Save(); }
        public static void SetString(string key, string value) { values[key] = value ?? ""; Save(); }
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteKey(string key) { values.Remove(key); Save(); }
        public static void DeleteAll() { values.Clear(); Save(); }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase;
    }

    public static class Input
    {
        public static Touch[] touches = new Touch[0];
        public static void Tap() => touches = new[] { new Touch { phase = TouchPhase.Ended } };
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("[warning] " + message);
    }
}
