// Stand-in for Unity's player loop: the host (a test or the example) steps frames with Host.Step and
// unloads everything with Host.Reset. Also Time, Debug, coroutines and their yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(Object obj, float at)> destroys = new List<(Object, float)>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        // Runs frames: Start, Update, coroutines, engine components (the animators, after the scripts, as in Unity), then due destroys.
        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++)
            {
                DestroyDue(); // a destroy asked for between frames (in an Awake) is done before Start, as in Unity
                Time.frameCount++;
                Time.time += Time.deltaTime;
                var behaviours = Live();
                foreach (var b in behaviours.OfType<MonoBehaviour>())
                    if (!b.started && b.isActiveAndEnabled) { b.started = true; Send(b, "Start"); }
                foreach (var m in behaviours.OfType<MonoBehaviour>())
                    if (m.started && m.isActiveAndEnabled) Send(m, "Update");
                foreach (var co in coroutines.ToList())
                    if (!co.done && co.Ready()) Advance(co);
                coroutines.RemoveAll(c => c.done);
                foreach (var b in behaviours)
                    if (!(b is MonoBehaviour) && b.isActiveAndEnabled) b.OnEngineUpdate();
                DestroyDue();
            }
        }

        static void DestroyDue()
        {
            foreach (var d in destroys.Where(d => d.at <= Time.time + 1e-4f).ToList())
            {
                destroys.Remove(d);
                DestroyNow(d.obj);
            }
        }

        // Unloads everything: every object is destroyed (without messages), time and input start again.
        public static void Reset()
        {
            foreach (var g in GameObject.all) { g.destroyed = true; foreach (var c in g.components) c.destroyed = true; }
            GameObject.all.Clear();
            coroutines.Clear();
            destroys.Clear();
            Time.time = 0;
            Time.frameCount = 0;
            Debug.isDebugBuild = false;
            Resetting?.Invoke();
        }

        // Stand-ins that keep static state clear it here.
        internal static event Action Resetting;

        static List<Behaviour> Live() => GameObject.all.ToList().SelectMany(g => g.components.ToList()).OfType<Behaviour>().ToList();

        static void Send(MonoBehaviour target, string message)
        {
            var type = target.GetType();
            if (!messages.TryGetValue((type, message), out var method))
            {
                for (var t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly,
                        null, Type.EmptyTypes, null);
                messages[(type, message)] = method;
            }
            if (method == null || target.destroyed) return;
            try
            {
                if (method.Invoke(target, null) is IEnumerator routine) target.StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        internal static void ActivationChanged(GameObject go, bool wasActive)
        {
            bool now = go.activeInHierarchy;
            if (!wasActive && now) Activate(go);
            else if (wasActive && !now) Deactivate(go);
        }

        // A GameObject became active in the hierarchy: Awake (first time) and OnEnable down its subtree.
        internal static void Activate(GameObject go)
        {
            foreach (var b in go.components.OfType<Behaviour>().ToList())
            {
                if (!go.activeInHierarchy) return;
                Wake(b);
            }
            foreach (var child in go.transform.children.ToList())
                if (child.gameObject.activeSelf && go.activeInHierarchy) Activate(child.gameObject);
        }

        internal static void Wake(Behaviour b)
        {
            if (b.destroyed) return;
            if (!b.awoken)
            {
                b.awoken = true;
                if (b is MonoBehaviour m) Send(m, "Awake");
            }
            if (b.enabled && !b.enableCalled && b.gameObject.activeInHierarchy)
            {
                b.enableCalled = true;
                if (b is MonoBehaviour m) Send(m, "OnEnable");
            }
        }

        internal static void Sleep(Behaviour b)
        {
            if (!b.enableCalled) return;
            b.enableCalled = false;
            if (b is MonoBehaviour m) Send(m, "OnDisable");
        }

        static void Deactivate(GameObject go)
        {
            foreach (var b in go.components.OfType<Behaviour>().ToList())
            {
                Sleep(b);
                if (b is MonoBehaviour m) StopAllCoroutines(m);
            }
            foreach (var child in go.transform.children.ToList())
                if (child.gameObject.activeSelf) Deactivate(child.gameObject);
        }

        internal static void Destroy(Object obj, float t)
        {
            if (obj) destroys.Add((obj, Time.time + t));
        }

        internal static void DestroyNow(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) Deactivate(go); // OnDisable throughout before anything is destroyed, as in Unity
                foreach (var child in go.transform.children.ToList()) DestroyNow(child.gameObject);
                foreach (var c in go.components.ToList()) DestroyNow(c);
                go.transform.Attach(null);
                GameObject.all.Remove(go);
            }
            else if (obj is Behaviour b)
            {
                if (b.gameObject.activeInHierarchy) Sleep(b);
                if (b is MonoBehaviour m) StopAllCoroutines(m);
                if (!(b.gameObject.destroyed)) b.gameObject.components.Remove(b);
            }
            else if (obj is Component c && !(c is Transform)) c.gameObject.components.Remove(c);
            obj.destroyed = true;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine(owner, routine);
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutine(Coroutine co)
        {
            if (co != null) co.done = true;
        }

        internal static void StopAllCoroutines(MonoBehaviour owner)
        {
            foreach (var co in coroutines.Where(c => ReferenceEquals(c.owner, owner))) co.done = true;
        }

        // Runs a coroutine to its next yield; a nested IEnumerator runs at once, inside it.
        static void Advance(Coroutine co)
        {
            while (!co.done)
            {
                var top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); co.done = true; return; }
                if (!more)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) co.done = true;
                    continue;
                }
                if (top.Current is IEnumerator nested && !(top.Current is Coroutine)) { co.stack.Push(nested); continue; }
                co.Wait(top.Current);
                return;
            }
        }
    }

    public static class Time
    {
        /// <summary>
        /// Unity's deltaTime is read-only and measured each frame; here it is a fixed step that a
        /// host may set, so Time.time grows by exactly this much per Step.
        /// </summary>
        public static float deltaTime { get; set; } = 0.02f;
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>
    /// Unity's CustomYieldInstruction also implements IEnumerator; this one does not, so Advance
    /// never pushes it as a nested routine and Ready checks keepWaiting instead.
    /// </summary>
    public abstract class CustomYieldInstruction
    {
        public abstract bool keepWaiting { get; }
    }

    public class AsyncOperation : YieldInstruction
    {
        /// <summary>
        /// Always true in this stub, so a yielded operation resumes on the next check; Unity's
        /// reports whether the real operation has finished.
        /// </summary>
        public virtual bool isDone => true;
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        object waitingFor;
        int readyFrame;
        float readyTime;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        internal void Wait(object instruction)
        {
            waitingFor = instruction;
            readyFrame = Time.frameCount + 1;
            readyTime = instruction is WaitForSeconds w ? Time.time + w.seconds : 0;
        }

        internal bool Ready()
        {
            if (!owner || !owner.gameObject.activeInHierarchy) { done = true; return false; }
            switch (waitingFor)
            {
                case WaitForSeconds _: return Time.time >= readyTime - 1e-4f;
                case Coroutine other: return other.done;
                case CustomYieldInstruction custom: return !custom.keepWaiting;
                case AsyncOperation operation: return operation.isDone;
                default: return Time.frameCount >= readyFrame;
            }
        }
    }

    public static class Debug
    {
        /// <summary>
        /// Settable here so a test can choose; Unity's isDebugBuild is read-only.
        /// </summary>
        public static bool isDebugBuild { get; set; }
        public static void Log(object message) => Console.Error.WriteLine(message);
        /// <summary>
        /// The context is ignored here; Unity uses it to point at the object in the editor.
        /// </summary>
        public static void Log(object message, Object context) => Log(message);
        public static void LogWarning(object message) => Console.Error.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
        public static void LogException(Exception exception) => Console.Error.WriteLine("Exception: " + exception);
    }
}
