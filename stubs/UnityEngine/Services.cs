// Stand-in for the Unity engine (UnityEngine): its services the game's calls use — Time, Input,
// Screen, Debug, Application, PlayerPrefs, JsonUtility, Resources — written from the game's
// calls. Game time is the stand-in's frame count at 60 frames a second (Host.Frame).
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>Seconds of game time at the start of this frame.</summary>
        public static float time { get; internal set; }

        /// <summary>
        /// A fixed 1/60 s every frame, unlike Unity, where deltaTime is the measured length of the
        /// last frame.
        /// </summary>
        public static float deltaTime { get { return 1f / 60f; } }

        public static int frameCount { get; internal set; }
    }

    /// <summary>The pointer, driven by Host.PointerDown / PointerMove / PointerUp.</summary>
    public static class Input
    {
        /// <summary>1 while the pointer is down (through OnMouseUp), else 0.</summary>
        public static int touchCount { get; internal set; }

        public static Vector3 mousePosition { get; internal set; }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed portrait size of 720 by 1280, unlike Unity, which reports the actual window or
        /// display size.
        /// </summary>
        public static int width { get { return 720; } }
        public static int height { get { return 1280; } }
    }

    /// <summary>
    /// Log, LogFormat and LogWarning print (to standard error) only when the environment
    /// variable GAME_DEBUG is 1; LogError always goes to standard error.
    /// </summary>
    public static class Debug
    {
        private static bool Verbose
        {
            get { return Environment.GetEnvironmentVariable("GAME_DEBUG") == "1"; }
        }

        public static void Log(object message)
        {
            if (Verbose)
            {
                Console.Error.WriteLine(message);
            }
        }

        public static void LogFormat(string format, params object[] args)
        {
            if (Verbose)
            {
                Console.Error.WriteLine(format, args);
            }
        }

        public static void LogWarning(object message)
        {
            // Warnings go through Log and share its GAME_DEBUG check, so they are usually silent;
            // Unity logs every warning to its console.
            Log(message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; } = -1;

        /// <summary>
        /// The environment variable GAME_DATA_PATH if set, else ~/.local/share/NumberPuzzle;
        /// created on demand.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                {
                    string home = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
                    path = Path.Combine(home, ".local", "share", "NumberPuzzle");
                }
                Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary>Records "open: URL"; nothing is opened.</summary>
        public static void OpenURL(string url)
        {
            Host.Report("open: " + url);
        }
    }

    /// <summary>
    /// Kept in persistentDataPath/playerprefs.json, written on each change; read on first use
    /// and again by Host.Reset.
    /// </summary>
    public static class PlayerPrefs
    {
        private class Store
        {
            public Dictionary<string, int> ints = new Dictionary<string, int>();
            public Dictionary<string, string> strings = new Dictionary<string, string>();
        }

        private static Store store;

        private static readonly JsonSerializerOptions Options = new JsonSerializerOptions
        {
            IncludeFields = true,
            WriteIndented = true,
            Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
        };

        private static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "playerprefs.json"); }
        }

        private static Store Data
        {
            get
            {
                if (store == null)
                {
                    Reload();
                }
                return store;
            }
        }

        internal static void Reload()
        {
            store = new Store();
            string path = FilePath;
            if (File.Exists(path))
            {
                try
                {
                    store = JsonSerializer.Deserialize<Store>(File.ReadAllText(path), Options) ?? new Store();
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine("PlayerPrefs: cannot read " + path + ": " + e.Message);
                }
            }
        }

        private static void Write()
        {
            File.WriteAllText(FilePath, JsonSerializer.Serialize(store, Options));
        }

        public static int GetInt(string key)
        {
            int value;
            return Data.ints.TryGetValue(key, out value) ? value : 0;
        }

        public static void SetInt(string key, int value)
        {
            Data.strings.Remove(key);
            store.ints[key] = value;
            Write();
        }

        public static string GetString(string key)
        {
            string value;
            return Data.strings.TryGetValue(key, out value) ? value : "";
        }

        public static void SetString(string key, string value)
        {
            Data.ints.Remove(key);
            store.strings[key] = value;
            Write();
        }

        public static bool HasKey(string key)
        {
            return Data.ints.ContainsKey(key) || Data.strings.ContainsKey(key);
        }

        public static void DeleteAll()
        {
            store = new Store();
            Write();
        }
    }

    /// <summary>
    /// Public fields only (not properties), through System.Text.Json; null strings stay null.
    /// </summary>
    public static class JsonUtility
    {
        private static JsonSerializerOptions Make(bool pretty)
        {
            DefaultJsonTypeInfoResolver resolver = new DefaultJsonTypeInfoResolver();
            resolver.Modifiers.Add(info =>
            {
                if (info.Kind != JsonTypeInfoKind.Object)
                {
                    return;
                }
                for (int i = info.Properties.Count - 1; i >= 0; i--)
                {
                    // Only fields are kept, and IncludeFields adds public fields only, so a
                    // private field marked SerializeField is neither written nor read here, unlike
                    // Unity's JsonUtility, which serializes it.
                    if (!(info.Properties[i].AttributeProvider is FieldInfo))
                    {
                        info.Properties.RemoveAt(i);
                    }
                }
            });
            return new JsonSerializerOptions
            {
                IncludeFields = true,
                WriteIndented = pretty,
                TypeInfoResolver = resolver,
                Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
            };
        }

        private static readonly JsonSerializerOptions Compact = Make(false);
        private static readonly JsonSerializerOptions Pretty = Make(true);

        public static string ToJson(object obj)
        {
            return ToJson(obj, false);
        }

        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null)
            {
                return "";
            }
            return JsonSerializer.Serialize(obj, obj.GetType(), prettyPrint ? Pretty : Compact);
        }

        public static T FromJson<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, Compact);
        }
    }

    /// <summary>
    /// Assets from the Resources folder beside the program. A path names a file without its
    /// extension; the object is named after the file, and the same file gives the same object.
    /// </summary>
    public static class Resources
    {
        private static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        private static string Root
        {
            get { return Path.Combine(AppContext.BaseDirectory, "Resources"); }
        }

        public static T Load<T>(string path) where T : Object
        {
            string folder = Path.GetDirectoryName(path.Replace('\\', '/')) ?? "";
            string stem = Path.GetFileName(path);
            string directory = Path.Combine(Root, folder);
            if (!Directory.Exists(directory))
            {
                return null;
            }
            List<string> files = new List<string>();
            foreach (string file in Directory.GetFiles(directory))
            {
                if (Path.GetFileNameWithoutExtension(file) == stem)
                {
                    files.Add(file);
                }
            }
            files.Sort(StringComparer.Ordinal);
            return files.Count == 0 ? null : Asset<T>(files[0]);
        }

        /// <summary>The files of that folder (not its subfolders): numbers first, by value, then names.</summary>
        public static T[] LoadAll<T>(string path) where T : Object
        {
            string directory = Path.Combine(Root, path.Replace('\\', '/'));
            if (!Directory.Exists(directory))
            {
                return new T[0];
            }
            List<string> files = new List<string>(Directory.GetFiles(directory));
            files.RemoveAll(f => Path.GetFileName(f).StartsWith("."));
            files.Sort((a, b) =>
            {
                string x = Path.GetFileNameWithoutExtension(a);
                string y = Path.GetFileNameWithoutExtension(b);
                long nx, ny;
                bool xNumber = long.TryParse(x, out nx);
                bool yNumber = long.TryParse(y, out ny);
                if (xNumber && yNumber && nx != ny)
                {
                    return nx.CompareTo(ny);
                }
                if (xNumber != yNumber)
                {
                    return xNumber ? -1 : 1;
                }
                return string.CompareOrdinal(a, b);
            });
            T[] assets = new T[files.Count];
            for (int i = 0; i < files.Count; i++)
            {
                assets[i] = Asset<T>(files[i]);
            }
            return assets;
        }

        /// <summary>
        /// Every component (or GameObject) of that type on scene objects, inactive ones too, in
        /// an array of that element type.
        /// </summary>
        public static Object[] FindObjectsOfTypeAll(Type type)
        {
            return Host.FindAll(type, true);
        }

        private static T Asset<T>(string file) where T : Object
        {
            string key = typeof(T).FullName + "|" + file;
            Object asset;
            if (!cache.TryGetValue(key, out asset))
            {
                if (typeof(GameObject).IsAssignableFrom(typeof(T)) || typeof(Component).IsAssignableFrom(typeof(T)))
                {
                    // Unity's Resources.Load can return a prefab as a GameObject; this stub throws
                    // for any GameObject or Component type instead.
                    throw new NotSupportedException("Resources stand-in loads assets (sprites, clips), not objects: " + file);
                }
                // The asset is a bare instance with only its name set, and the file's content is
                // never read, unlike Unity, which loads the asset's data.
                asset = (Object)Activator.CreateInstance(typeof(T), true);
                asset.name = Path.GetFileNameWithoutExtension(file);
                cache[key] = asset;
            }
            return (T)asset;
        }
    }
}
