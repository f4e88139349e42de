// Stand-in for the Unity engine's player loop and scene loading: runs frames of 1/60 s, sends the
// messages the engine sends by name (Start, FixedUpdate, Update, OnDisable, OnCollisionEnter,
// OnTriggerEnter) to active objects, and runs Invoke calls, coroutines and Destroy. The start
// program (the host) calls Engine.Frame and Engine.Run.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Each frame adds exactly 1/60 s of game time, whatever its real length; in Unity the
        /// frame time varies.
        /// </summary>
        public const float FrameTime = 1f / 60f, FixedTime = 0.02f;

        internal class Call { public float due, repeat; public MonoBehaviour target; public string method; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Call> calls = new List<Call>();
        internal static readonly List<(GameObject go, float due)> destroyAt = new List<(GameObject, float)>();
        static List<IEnumerator> nextFrame = new List<IEnumerator>(), endOfFrame = new List<IEnumerator>();
        static float fixedTime;

        /// <summary>Takes an object and its children out of the scene, to serve as a prefab.</summary>
        public static T Prefab<T>(T obj) where T : Object
        {
            GameObject go = obj as GameObject ?? ((Component)(Object)obj).gameObject;
            objects.Remove(go);
            foreach (Transform child in go.transform.children) Prefab(child.gameObject);
            return obj;
        }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / FrameTime); i > 0; i--) Frame();
        }

        /// <summary>One frame; a button press (input) is handled in it after the Update messages.</summary>
        public static void Frame(Action input = null)
        {
            Time.time += FrameTime;
            StartPending();
            while (fixedTime + FixedTime <= Time.time + 1e-4f)
            {
                fixedTime += FixedTime;
                Time.deltaTime = FixedTime;
                Send("FixedUpdate");
                foreach (Rigidbody body in Active<Rigidbody>()) body.Simulate(FixedTime);
            }
            Time.deltaTime = FrameTime;
            Send("Update");
            input?.Invoke();
            RunCalls();
            Step(ref nextFrame);
            Step(ref endOfFrame);
            foreach (var d in destroyAt.Where(d => d.due <= Time.time + 1e-4f).ToList())
            {
                destroyAt.Remove(d);
                Remove(d.go);
            }
            SceneManagement.SceneManager.FinishLoad();
            Input.NextFrame();
        }

        /// <summary>Ends every object of the scene, as a scene change or a restart does.</summary>
        public static void Clear()
        {
            foreach (GameObject go in objects.ToList()) if (go.transform.parent == null) Remove(go);
            calls.Clear();
            destroyAt.Clear();
            nextFrame.Clear();
            endOfFrame.Clear();
        }

        /// <summary>
        /// Only Start is sent to new behaviours; this loop sends no Awake, OnEnable or LateUpdate,
        /// unlike Unity.
        /// </summary>
        static void StartPending()
        {
            bool any = true;
            while (any)
            {
                any = false;
                foreach (MonoBehaviour mb in Active<MonoBehaviour>().Where(b => !b.started).ToList())
                {
                    mb.started = any = true;
                    Message(mb, "Start");
                }
            }
        }

        /// <summary>The components of type T on the scene's active objects, in creation order.</summary>
        internal static List<T> Active<T>() =>
            objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<T>()).ToList();

        static void Send(string message)
        {
            foreach (MonoBehaviour mb in Active<MonoBehaviour>().Where(b => b.started))
                if (mb.gameObject.activeInHierarchy) Message(mb, message);
        }

        internal static void Send(GameObject go, string message, object arg)
        {
            if (!go.activeInHierarchy) return;
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList()) Message(mb, message, arg);
        }

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static void Message(MonoBehaviour target, string name, params object[] args)
        {
            if (!methods.TryGetValue((target.GetType(), name), out MethodInfo m))
                methods[(target.GetType(), name)] = m = target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return;
            try { m.Invoke(target, m.GetParameters().Length == 0 ? null : args); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
        }

        static void RunCalls()
        {
            while (true)
            {
                Call c = calls.Where(x => x.due <= Time.time + 1e-4f).OrderBy(x => x.due).FirstOrDefault();
                if (c == null) return;
                if (c.repeat > 0) c.due += c.repeat; else calls.Remove(c);
                if (c.target.gameObject.destroyed) calls.Remove(c);
                else Message(c.target, c.method);
            }
        }

        internal static void Resume(IEnumerator routine)
        {
            // Every yielded value other than WaitForEndOfFrame resumes the routine next frame;
            // Unity instead waits on instructions such as WaitForSeconds or a nested coroutine.
            if (routine.MoveNext()) (routine.Current is WaitForEndOfFrame ? endOfFrame : nextFrame).Add(routine);
        }

        static void Step(ref List<IEnumerator> list)
        {
            List<IEnumerator> now = list;
            list = new List<IEnumerator>();
            foreach (IEnumerator routine in now) Resume(routine);
        }

        internal static void Disable(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToList())
                if (child.gameObject.activeSelf) Disable(child.gameObject);
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList()) Message(mb, "OnDisable");
        }

        static void Remove(GameObject go)
        {
            if (go.destroyed) return;
            // Destroyed behaviours get OnDisable only, not the OnDestroy that Unity sends.
            if (go.activeInHierarchy) Disable(go);
            Forget(go);
            go.transform.SetParent(null, true);
        }

        static void Forget(GameObject go)
        {
            go.destroyed = true;
            objects.Remove(go);
            foreach (Transform child in go.transform.children) Forget(child.gameObject);
        }
    }

    public class WaitForEndOfFrame { }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static string loading;

        /// <summary>The scene now built, for the host to show.</summary>
        public static string current { get; private set; }

        /// <summary>Registers the code that builds a scene, as the host's scene files would.</summary>
        public static void Register(string name, Action build) { scenes[name] = build; }

        public static void LoadScene(string name)
        {
            // The scene loads at once, inside the call; Unity's LoadScene finishes in the next
            // frame.
            Engine.Clear();
            current = name;
            scenes[name]();
        }

        /// <summary>
        /// Returns nothing, unlike Unity's AsyncOperation, and the scene is built at the end of the
        /// current frame.
        /// </summary>
        public static void LoadSceneAsync(string name) { loading = name; }

        internal static void FinishLoad()
        {
            if (loading == null) return;
            string name = loading;
            loading = null;
            LoadScene(name);
        }
    }
}
