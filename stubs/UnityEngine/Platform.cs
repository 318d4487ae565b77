// Stands in for the Unity engine's platform services: Application, PlayerPrefs, Resources, TextAsset, Debug, Screen, WWW, AndroidJavaClass/AndroidJavaObject.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public enum NetworkReachability
    {
        NotReachable = 0,
        ReachableViaLocalAreaNetwork = 2,
    }

    public static class Application
    {
        static string _persistentDataPath = NewDataFolder();

        /// <summary>Settable by the stand-in's host; Host.Reset sets ReachableViaLocalAreaNetwork.</summary>
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

        /// <summary>
        /// By default a fresh temp folder for this process (removed when it exits). The setter is the
        /// stand-in's own; the folder is made if missing.
        /// </summary>
        public static string persistentDataPath
        {
            get { return _persistentDataPath; }
            set
            {
                Directory.CreateDirectory(value);
                _persistentDataPath = value;
            }
        }

        /// <summary>The StreamingAssets folder beside the program.</summary>
        public static string streamingAssetsPath
        {
            get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); }
        }

        static string NewDataFolder()
        {
            string path = Path.Combine(Path.GetTempPath(), "unity-standin-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(path);
            AppDomain.CurrentDomain.ProcessExit += (sender, e) =>
            {
                try
                {
                    Directory.Delete(path, true);
                }
                catch (IOException)
                {
                }
            };
            return path;
        }
    }

    /// <summary>
    /// Kept as PlayerPrefs.json under persistentDataPath, written on each change.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string loadedFrom;

        static string file
        {
            get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); }
        }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null || loadedFrom != file)
                {
                    loadedFrom = file;
                    values = File.Exists(file)
                        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file))
                        : new Dictionary<string, string>();
                }
                return values;
            }
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        /// <summary>"" when the key is missing.</summary>
        public static string GetString(string key)
        {
            string value;
            return Values.TryGetValue(key, out value) ? value : "";
        }

        public static void SetString(string key, string value)
        {
            Values[key] = value;
            Save();
        }

        public static void Save()
        {
            File.WriteAllText(file, JsonSerializer.Serialize(Values));
        }

        /// <summary>Drops the in-memory copy; the next use reads the file again.</summary>
        internal static void Forget()
        {
            values = null;
        }
    }

    public static class Resources
    {
        /// <summary>
        /// A TextAsset from the Resources folder beside the program: the file in that folder whose
        /// name without extension is the path's last part (as in Unity, the path names no extension).
        /// Null when there is none.
        /// </summary>
        public static Object Load(string path)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            string folder = Path.GetDirectoryName(file);
            string last = Path.GetFileName(file);
            file = Directory.Exists(folder)
                ? Directory.GetFiles(folder).OrderBy(f => f, StringComparer.Ordinal).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == last)
                : null;
            if (file == null)
            {
                return null;
            }
            TextAsset asset = new TextAsset(File.ReadAllBytes(file));
            asset.name = Path.GetFileNameWithoutExtension(file);
            return asset;
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path) as T;
        }
    }

    public class TextAsset : Object
    {
        readonly byte[] _bytes;

        public TextAsset(byte[] bytes)
        {
            _bytes = bytes;
        }

        public byte[] bytes
        {
            get { return _bytes; }
        }

        /// <summary>The bytes read as UTF-8 (a byte order mark is dropped).</summary>
        public string text
        {
            get
            {
                using (StreamReader reader = new StreamReader(new MemoryStream(_bytes), Encoding.UTF8, true))
                {
                    return reader.ReadToEnd();
                }
            }
        }
    }

    /// <summary>
    /// Writes to the console: Log and LogWarning to standard output, LogError and LogException to
    /// standard error.
    /// </summary>
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("Warning: " + message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine("Error: " + message);
        }

        public static void LogException(Exception exception)
        {
            Console.Error.WriteLine("Exception: " + exception);
        }
    }

    /// <summary>Settable (stand-in only); 1080x1920 by default.</summary>
    public static class Screen
    {
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
    }

    public static class WWW
    {
        public static string EscapeURL(string s)
        {
            return Uri.EscapeDataString(s);
        }
    }

    /// <summary>
    /// A Java object. The one that AndroidJavaClass("com.unity3d.player.UnityPlayer")
    /// .GetStatic("currentActivity") gives is the stand-in activity: a call runs the public static
    /// method of AndroidActivity with that name and number of arguments.
    /// </summary>
    public class AndroidJavaObject
    {
        readonly Type _methods;

        internal AndroidJavaObject(Type methods)
        {
            _methods = methods;
        }

        public void Call(string methodName, params object[] args)
        {
            Invoke(methodName, args);
        }

        public ReturnType Call<ReturnType>(string methodName, params object[] args)
        {
            return (ReturnType)Invoke(methodName, args);
        }

        object Invoke(string methodName, object[] args)
        {
            args = args ?? new object[0];
            MethodInfo method = _methods == null ? null : _methods.GetMethods(BindingFlags.Public | BindingFlags.Static)
                .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == args.Length);
            if (method == null)
            {
                throw new InvalidOperationException("java.lang.NoSuchMethodError: no method with name='" + methodName + "' and " + args.Length + " arguments");
            }
            try
            {
                return method.Invoke(null, args);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        readonly string _className;

        public AndroidJavaClass(string className) : base(null)
        {
            _className = className;
        }

        /// <summary>
        /// Only UnityPlayer.currentActivity is there.
        /// </summary>
        public FieldType GetStatic<FieldType>(string fieldName)
        {
            if (_className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity")
            {
                return (FieldType)(object)new AndroidJavaObject(typeof(AndroidActivity));
            }
            throw new InvalidOperationException("java.lang.NoSuchFieldError: no static field '" + fieldName + "' in class " + _className);
        }
    }
}
