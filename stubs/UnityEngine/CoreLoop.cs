// Stand-in for the Unity engine's player loop: scene load, lifecycle messages, coroutines, Invoke, Destroy, time and input, driven by the host program.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waitingFor;
        internal float resumeAt;
        internal int yieldFrame;
        internal bool stopped;
        internal bool done;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForSecondsRealtime : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSecondsRealtime(float time) { seconds = time; }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; internal set; }
    }

    /// <summary>
    /// Only three key codes exist here, with the same numbers Unity gives them; Unity's KeyCode
    /// lists every key and mouse button.
    /// </summary>
    public enum KeyCode { None = 0, Space = 32, Escape = 27 }

    public static class Input
    {
        internal static readonly bool[] held = new bool[3], down = new bool[3], up = new bool[3];
        internal static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>();
        internal static readonly bool[] wanted = new bool[3];
        internal static readonly HashSet<KeyCode> keysWanted = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; internal set; }
        public static bool GetMouseButton(int button) { return held[button]; }
        public static bool GetMouseButtonDown(int button) { return down[button]; }
        public static bool GetMouseButtonUp(int button) { return up[button]; }
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }

        internal static void NextFrame()
        {
            for (int i = 0; i < held.Length; i++)
            {
                down[i] = wanted[i] && !held[i];
                up[i] = !wanted[i] && held[i];
                held[i] = wanted[i];
            }
            keysDown.Clear();
            foreach (var key in keysWanted) if (!keysHeld.Contains(key)) keysDown.Add(key);
            keysHeld.Clear();
            keysHeld.UnionWith(keysWanted);
        }
    }

    // The host side of the stand-in: the program that plays the part of the engine calls these.
    public static class Host
    {
        private static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<(Object target, float at)> destroys = new List<(Object, float)>();
        private static readonly List<(MonoBehaviour target, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
        private static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        internal static bool Loading;

        public static IEnumerable<GameObject> AllGameObjects { get { return objects.Where(o => !o.destroyed).ToList(); } }

        internal static void Register(GameObject gameObject) { objects.Add(gameObject); }

        public static void LoadScene(Action build, params Type[] first)
        {
            Loading = true;
            try { build(); } finally { Loading = false; }
            var loaded = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).ToList();
            foreach (var type in first) foreach (var c in loaded.Where(type.IsInstanceOfType).ToList()) Activate(c);
            foreach (var c in loaded) Activate(c);
        }

        public static void Step(float deltaTime)
        {
            Time.frameCount++;
            Time.unscaledDeltaTime = deltaTime;
            Time.unscaledTime += deltaTime;
            Time.deltaTime = deltaTime * Time.timeScale;
            Time.time += Time.deltaTime;
            Input.NextFrame();
            // FixedUpdate runs exactly once per Step here, whatever deltaTime is, whereas Unity
            // calls it zero or more times per frame on a fixed timestep; Step(0.1f) at Unity's
            // default 0.02 s timestep would run it about five times.
            Broadcast("FixedUpdate");
            foreach (var b in Live().OfType<Behaviour>().Where(b => b.isActiveAndEnabled && !b.started).ToList())
            {
                b.started = true;
                Invoke(b, "Start");
            }
            Broadcast("Update");
            RunCoroutines();
            Broadcast("LateUpdate");
            foreach (var call in invokes.Where(i => i.at <= Time.time).ToList())
            {
                invokes.Remove(call);
                if (call.target) Invoke(call.target, call.method);
            }
            foreach (var d in destroys.Where(d => d.at <= Time.time).ToList())
            {
                destroys.Remove(d);
                if (d.target) DestroyNow(d.target);
            }
        }

        public static void SetMouseButton(int button, bool down, Vector3 position)
        {
            Input.wanted[button] = down;
            Input.mousePosition = position;
        }

        public static void SetKey(KeyCode key, bool down)
        {
            if (down) Input.keysWanted.Add(key); else Input.keysWanted.Remove(key);
        }

        public static void SetFocus(bool focus) { Broadcast("OnApplicationFocus", focus); }

        // The app quits: PlayerPrefs are written to disk, as Unity does.
        public static void Quit() { PlayerPrefs.Save(); }

        public static void SendMessage(GameObject target, string message, object argument)
        {
            foreach (var c in target.components.ToList())
            {
                if (!(c is Behaviour b) || b.isActiveAndEnabled) Invoke(c, message, argument);
            }
        }

        private static IEnumerable<Component> Live()
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).Where(c => !c.destroyed).ToList();
        }

        private static void Broadcast(string message, params object[] args)
        {
            foreach (var c in Live())
            {
                if (c is Behaviour b && !(b.isActiveAndEnabled && (b.started || message == "OnApplicationFocus"))) continue;
                if (!c.destroyed && c.owner.activeInHierarchy) Invoke(c, message, args);
            }
        }

        internal static MethodInfo FindMethod(Type type, string name, int argCount)
        {
            var key = (type, name, argCount);
            if (methods.TryGetValue(key, out var found)) return found;
            for (var t = type; t != null && found == null; t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == argCount);
            }
            return methods[key] = found;
        }

        internal static object Invoke(object target, string message, params object[] args)
        {
            var method = FindMethod(target.GetType(), message, args.Length);
            if (method == null) return null;
            try
            {
                return method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        internal static void Activate(Component c)
        {
            if (!(c is Behaviour b) || c.destroyed || !c.owner.activeInHierarchy) return;
            if (!b.awoken)
            {
                b.awoken = true;
                Invoke(b, "Awake");
            }
            if (b.enabled && !b.enableSent && !b.destroyed && b.owner.activeInHierarchy) SendEnable(b, true);
        }

        internal static void SendEnable(Behaviour b, bool enable)
        {
            if (b.enableSent == enable) return;
            b.enableSent = enable;
            Invoke(b, enable ? "OnEnable" : "OnDisable");
        }

        private static IEnumerable<GameObject> Hierarchy(GameObject root)
        {
            yield return root;
            foreach (var child in root.transform.children.ToList())
                foreach (var o in Hierarchy(child.gameObject)) yield return o;
        }

        internal static void ActivateHierarchy(GameObject root)
        {
            foreach (var o in Hierarchy(root).ToList())
                if (o.activeInHierarchy) foreach (var c in o.components.ToList()) Activate(c);
        }

        internal static void DeactivateHierarchy(GameObject root)
        {
            foreach (var o in Hierarchy(root).ToList())
                foreach (var b in o.components.OfType<Behaviour>().ToList())
                {
                    if (b.enableSent) SendEnable(b, false);
                    if (b is MonoBehaviour m) StopCoroutines(m);
                }
        }

        internal static void ScheduleDestroy(Object target, float delay) { destroys.Add((target, Time.time + delay)); }

        internal static void DestroyNow(Object target)
        {
            if (target is GameObject go)
            {
                foreach (var o in Hierarchy(go).Reverse().ToList())
                {
                    foreach (var c in o.components.ToList()) DestroyComponent(c);
                    o.destroyed = true;
                    objects.Remove(o);
                }
                if (go.transform.parentTransform != null) go.transform.parentTransform.children.Remove(go.transform);
            }
            else if (target is Transform t)
            {
                DestroyNow(t.gameObject);
            }
            else if (target is Component c)
            {
                DestroyComponent(c);
                c.owner.components.Remove(c);
            }
            else
            {
                target.destroyed = true;
            }
        }

        private static void DestroyComponent(Component c)
        {
            if (c is Behaviour b)
            {
                if (b.enableSent) SendEnable(b, false);
                if (b is MonoBehaviour m) StopCoroutines(m);
                if (b.awoken) Invoke(b, "OnDestroy");
            }
            c.destroyed = true;
        }

        internal static void ScheduleInvoke(MonoBehaviour target, string method, float delay) { invokes.Add((target, method, Time.time + delay)); }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.owner.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var coroutine = new Coroutine { owner = owner };
            coroutine.stack.Push(routine);
            coroutines.Add(coroutine);
            Advance(coroutine);
            return coroutine;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (var c in coroutines.Where(c => c.owner == (object)owner)) c.stopped = true;
        }

        private static void RunCoroutines()
        {
            foreach (var c in coroutines.ToList())
            {
                if (c.stopped || !c.owner || c.yieldFrame == Time.frameCount) continue;
                if (c.waitingFor is Coroutine inner && !inner.done && !inner.stopped) continue;
                if (c.waitingFor is WaitForSeconds && Time.time < c.resumeAt) continue;
                if (c.waitingFor is WaitForSecondsRealtime && Time.unscaledTime < c.resumeAt) continue;
                Advance(c);
            }
            coroutines.RemoveAll(c => c.done || c.stopped || !c.owner);
        }

        private static void Advance(Coroutine c)
        {
            while (!c.stopped && c.stack.Count > 0)
            {
                var top = c.stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    more = false;
                    c.stack.Clear();
                }
                if (!more)
                {
                    if (c.stack.Count > 0) c.stack.Pop();
                    continue;
                }
                var current = top.Current;
                c.waitingFor = current;
                c.yieldFrame = Time.frameCount;
                if (current is IEnumerator nested)
                {
                    c.stack.Push(nested);
                    continue;
                }
                if (current is WaitForSeconds wait) c.resumeAt = Time.time + wait.seconds;
                if (current is WaitForSecondsRealtime real) c.resumeAt = Time.unscaledTime + real.seconds;
                return;
            }
            c.done = true;
        }
    }
}
