// Stand-in for Unity's Application, PlayerPrefs, Resources, JsonUtility and SystemInfo (the engine is not rebuilt
// here). Saved data lives in one folder: $UNITY_PERSISTENT_DATA_PATH, else ~/.local/share/SuperCricket;
// PlayerPrefs is the JSON file playerprefs.json in it. Resources returns blank placeholders, except TextAssets,
// which are read from <AppContext.BaseDirectory>/Resources/<path>.(json|txt|bytes|csv).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;

namespace UnityEngine
{

    public static class Application
    {
        static string saveDir;
        /// <summary>The save folder (created on first use).</summary>
        public static string persistentDataPath
        {
            get
            {
                if (saveDir == null)
                    saveDir = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH") is string s && s.Length > 0 ? s
                        : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "SuperCricket");
                Directory.CreateDirectory(saveDir);
                return saveDir;
            }
        }
        /// <summary>Test hook: point the save folder elsewhere in-process (null: back to the default) and reload PlayerPrefs.</summary>
        public static void SetPersistentDataPath(string path) { saveDir = path; PlayerPrefs.Reload(); }

        public static string dataPath => AppContext.BaseDirectory;
        /// <summary>
        /// This is fixed at true in this stub. Unity reports false in the editor outside play mode.
        /// </summary>
        public static bool isPlaying => true;
        /// <summary>
        /// This is a fixed value in this stub. Unity returns the version set in the project's
        /// player settings.
        /// </summary>
        public static string version => "1.0";
        public static int targetFrameRate { get; set; } = -1;
        public static readonly List<string> openedUrls = new List<string>();
        /// <summary>
        /// This stub only records and logs the URL. Unity opens it in the system's browser or
        /// handler.
        /// </summary>
        public static void OpenURL(string url) { openedUrls.Add(url); Debug.Log("[Application] OpenURL " + url); }
        public static bool quitRequested { get; private set; }
        /// <summary>
        /// This stub only raises quitRequested and logs. Unity shuts down the player.
        /// </summary>
        public static void Quit() { quitRequested = true; Debug.Log("[Application] Quit"); }
        public static int loadedLevel => UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex;
        public static string loadedLevelName => Engine.activeScene;
        public static void LoadLevel(int index) => UnityEngine.SceneManagement.SceneManager.LoadScene(index);
        public static void LoadLevel(string name) => Engine.LoadScene(name);
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, object> prefs;
        static string FilePath => Path.Combine(Application.persistentDataPath, "playerprefs.json");
        static Dictionary<string, object> Prefs
        {
            get
            {
                if (prefs == null)
                {
                    prefs = new Dictionary<string, object>();
                    if (File.Exists(FilePath))
                        foreach (var kv in JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(FilePath)) ?? new Dictionary<string, object>())
                            prefs[kv.Key] = kv.Value is double d ? (float)d : kv.Value is long l ? (int)l : kv.Value;
                }
                return prefs;
            }
        }
        internal static void Reload() => prefs = null;
        /// <summary>
        /// Every write goes to disk at once in this stub. Unity writes PlayerPrefs to disk on Save
        /// or when the application quits.
        /// </summary>
        static void Set(string key, object v) { Prefs[key] = v; Save(); }
        public static void Save() => File.WriteAllText(FilePath, JsonConvert.SerializeObject(Prefs, Formatting.Indented));
        public static bool HasKey(string key) => Prefs.ContainsKey(key);
        public static void DeleteKey(string key) { if (Prefs.Remove(key)) Save(); }
        public static void DeleteAll() { Prefs.Clear(); Save(); }
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value ?? "");
        public static int GetInt(string key, int defaultValue = 0) => Prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => Prefs.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Prefs.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
    }

    public static class Resources
    {
        static readonly string[] textExts = { ".json", ".txt", ".bytes", ".csv" };
        static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");

        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
        public static Object Load(string path) => Load(path, typeof(Object));
        /// <summary>
        /// Apart from TextAsset, any path gives a new blank object in this stub. Unity returns null
        /// when no asset exists at the path.
        /// </summary>
        public static Object Load(string path, Type type)
        {
            path = path.Replace('\\', '/');
            if (type == typeof(TextAsset))
            {
                string file = textExts.Select(e => Path.Combine(Root, path + e)).FirstOrDefault(File.Exists);
                return file == null ? null : ReadText(file);
            }
            string name = Path.GetFileName(path);
            if (type == typeof(GameObject) || type == typeof(Object) || typeof(Component).IsAssignableFrom(type))
            {
                var go = new GameObject(name, true);
                if (type == typeof(GameObject) || type == typeof(Object)) return go;
                return typeof(Transform).IsAssignableFrom(type) ? go.transform : go.AddComponent(type);
            }
            if (type.IsAbstract) return null;
            var asset = (Object)Activator.CreateInstance(type, true);
            asset.name = name;
            return asset;
        }
        static TextAsset ReadText(string file) => new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileNameWithoutExtension(file) };

        public static T[] LoadAll<T>(string path) where T : Object
        {
            string dir = Path.Combine(Root, path.Replace('\\', '/'));
            // Every type but TextAsset gives an empty array in this stub. Unity loads all assets
            // of the requested type in the folder.
            if (typeof(T) != typeof(TextAsset) || !Directory.Exists(dir)) return new T[0];
            return Directory.GetFiles(dir).Where(f => textExts.Contains(Path.GetExtension(f))).OrderBy(f => f, StringComparer.Ordinal)
                .Select(f => (T)(Object)ReadText(f)).ToArray();
        }
    }

    /// <summary>Hands on to Newtonsoft.Json (public fields and [SerializeField] ones, as Unity's serializer sees them).</summary>
    public static class JsonUtility
    {
        static readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            ContractResolver = new UnityFieldsResolver(),
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
        };
        public static string ToJson(object obj) => ToJson(obj, false);
        public static string ToJson(object obj, bool prettyPrint) =>
            obj == null ? "" : JsonConvert.SerializeObject(obj, prettyPrint ? Formatting.Indented : Formatting.None, settings);
        public static T FromJson<T>(string json) => string.IsNullOrEmpty(json) ? default : JsonConvert.DeserializeObject<T>(json, settings);

        class UnityFieldsResolver : Newtonsoft.Json.Serialization.DefaultContractResolver
        {
            protected override List<System.Reflection.MemberInfo> GetSerializableMembers(Type t) =>
                t.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic)
                    .Where(f => !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), true)))
                    .Cast<System.Reflection.MemberInfo>().ToList();
            protected override Newtonsoft.Json.Serialization.JsonProperty CreateProperty(System.Reflection.MemberInfo m, MemberSerialization ms)
            {
                var p = base.CreateProperty(m, ms);
                p.Readable = p.Writable = true;
                return p;
            }
        }
    }


    public static class SystemInfo
    {
        /// <summary>
        /// These are fixed strings in this stub. Unity reports the real operating system and
        /// device.
        /// </summary>
        public static string operatingSystem => "Android OS (stand-in)";
        public static string deviceModel => "StandIn Phone";
    }
}
