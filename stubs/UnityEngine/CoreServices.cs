// Stand-in for the Unity engine's services: Debug, Application, PlayerPrefs, events, scenes and the script attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Engine services are imitated on the console and a local file: Debug and OpenURL only print,
    /// dropping any context object; isEditor and isPlaying are fixed at false and true; PlayerPrefs
    /// keeps only ints, unlike Unity's, which also keeps floats and strings, reading them lazily
    /// from a key=value text file under persistentDataPath and writing them back only on Save.
    /// </summary>
    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void Log(object message, Object context) { Log(message); }
        public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogWarning(object message, Object context) { LogWarning(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
        public static void LogError(object message, Object context) { LogError(message); }
        public static void LogException(Exception exception) { Console.WriteLine("Exception: " + exception); }
    }

    public enum RuntimePlatform { WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }

    public static class Application
    {
        // The device is an Android phone; only test code sets another platform.
        public static RuntimePlatform platform { get; private set; } = RuntimePlatform.Android;
        public static bool isEditor { get { return false; } }
        public static bool isPlaying { get { return true; } }
        public static int targetFrameRate { get; set; } = -1;

        // The folder comes from the GAME_DATA_PATH environment variable, else a folder under the user's home.
        public static string persistentDataPath
        {
            get
            {
                var path = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
                if (string.IsNullOrEmpty(path)) path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".basketball-scripts");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static void OpenURL(string url) { Console.WriteLine("[url] " + url); }
    }

    public static class PlayerPrefs
    {
        private static Dictionary<string, int> ints;

        private static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); } }

        private static Dictionary<string, int> Ints
        {
            get
            {
                if (ints == null)
                {
                    ints = new Dictionary<string, int>();
                    if (File.Exists(FilePath))
                    {
                        foreach (var line in File.ReadAllLines(FilePath))
                        {
                            int split = line.LastIndexOf('=');
                            if (split > 0) ints[line.Substring(0, split)] = int.Parse(line.Substring(split + 1));
                        }
                    }
                }
                return ints;
            }
        }

        public static int GetInt(string key, int defaultValue) { return Ints.TryGetValue(key, out var value) ? value : defaultValue; }
        public static void SetInt(string key, int value) { Ints[key] = value; }
        public static void DeleteAll() { Ints.Clear(); }
        public static void Save() { File.WriteAllLines(FilePath, Ints.Select(p => p.Key + "=" + p.Value)); }
    }

    namespace Events
    {
        public delegate void UnityAction();

        [Serializable]
        public class UnityEvent
        {
            [SerializeField] private List<UnityAction> calls = new List<UnityAction>();

            public void AddListener(UnityAction call) { calls.Add(call); }
            public void Invoke() { foreach (var call in calls.ToList()) call(); }
        }
    }

    namespace SceneManagement
    {
        public struct Scene
        {
            /// <summary>
            /// Every scene here yields the same roots: all parentless objects in
            /// Host.AllGameObjects, not only those of one scene.
            /// </summary>
            public GameObject[] GetRootGameObjects() { return Host.AllGameObjects.Where(o => o.transform.parent == null).ToArray(); }
        }

        public static class SceneManager
        {
            public static Scene GetActiveScene() { return new Scene(); }
        }
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    /// <summary>
    /// Header, Space, Tooltip, Range, Multiline and TextArea derive from Attribute here and drop
    /// any arguments, unlike Unity, where they derive from PropertyAttribute and keep them.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public sealed class SpaceAttribute : Attribute { public SpaceAttribute() { } public SpaceAttribute(float height) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class MultilineAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class TextAreaAttribute : Attribute { public TextAreaAttribute(int minLines, int maxLines) { } }
    [AttributeUsage(AttributeTargets.Method)] public sealed class ContextMenu : Attribute { public ContextMenu(string itemName) { } }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class DisallowMultipleComponent : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        internal readonly Type type;
        public RequireComponent(Type requiredComponent) { type = requiredComponent; }
    }

    public class PropertyAttribute : Attribute { }
}

namespace UnityEngine.Serialization
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class FormerlySerializedAsAttribute : Attribute { public FormerlySerializedAsAttribute(string oldName) { } }
}
