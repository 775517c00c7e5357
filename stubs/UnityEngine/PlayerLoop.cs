// Stand-in for the Unity engine's player loop (not rebuilt). A host runs it with Run(seconds):
// frames of 1/60 s calling the scripts' messages by name, as Unity does, and their coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(Object obj, double at)> doomed = new List<(Object, double)>();
        internal static double clock, realClock;
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static double fixedClock;
        static int frame;
        static bool building;

        /// <summary>Host entry point: loads a pending scene, then runs frames for the given unscaled seconds.</summary>
        public static void Run(double seconds)
        {
            LoadPendingScene();
            for (long n = (long)Math.Round(seconds * 60); n > 0; n--) Frame();
        }

        static void Frame()
        {
            frame++;
            (Input.now, Input.next) = (Input.next, Input.now);
            Time.deltaTime = Time.timeScale / 60f;
            clock += Time.deltaTime;
            realClock += 1 / 60.0;
            foreach (MonoBehaviour b in Behaviours().Where(b => !b.started))
            {
                b.started = true;
                if (Call(b, "Start") is IEnumerator routine) b.StartCoroutine(routine);
            }
            for (fixedClock += Time.deltaTime; fixedClock >= 0.02; fixedClock -= 0.02)
            {
                Send("FixedUpdate");
                foreach (GameObject g in objects.ToArray())
                    if (g.activeInHierarchy) g.GetComponent<Rigidbody>()?.Step();
            }
            Send("Update");
            foreach (Coroutine c in routines.ToArray())
                if (frame >= c.frame && (c.realtime ? realClock : clock) + 1e-6 >= c.until) Advance(c);
            Send("LateUpdate");
            foreach (var d in doomed.ToArray())
                if (clock + 1e-6 >= d.at)
                {
                    doomed.Remove(d);
                    Remove(d.obj as GameObject);
                }
            Input.now.Clear();
            LoadPendingScene();
        }

        static IEnumerable<MonoBehaviour> Behaviours() =>
            objects.ToArray().SelectMany(g => g.GetComponents<MonoBehaviour>())
                .Where(b => b.enabled && b.awoken && b.gameObject.activeInHierarchy);

        static void Send(string message)
        {
            foreach (MonoBehaviour b in Behaviours().Where(b => b.started)) Call(b, message);
        }

        /// <summary>Calls a message on any visibility; a script's exception is logged and ends that call.</summary>
        internal static object Call(MonoBehaviour b, string name)
        {
            if (!methods.TryGetValue((b.GetType(), name), out MethodInfo m))
                methods[(b.GetType(), name)] = m = b.GetType().GetMethod(name,
                    BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            // Unity logs a script's exception with its stack trace as an error; here only the
            // exception's type name and message reach Debug.Log.
            try { return m?.Invoke(b, null); }
            catch (TargetInvocationException e) { Report(e.InnerException); return null; }
        }

        static void Report(Exception e) => Debug.Log(e.GetType().Name + ": " + e.Message);

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName = null)
        {
            var c = new Coroutine { owner = owner, routine = routine, methodName = methodName };
            routines.Add(c);
            Advance(c);
            return c;
        }

        internal static void StopCoroutine(MonoBehaviour owner, string methodName) =>
            routines.RemoveAll(c => ReferenceEquals(c.owner, owner) && c.methodName == methodName);

        /// <summary>Runs a coroutine to its next yield: null waits a frame, the waits their seconds.</summary>
        static void Advance(Coroutine c)
        {
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Report(e); more = false; }
            if (!more)
            {
                routines.Remove(c);
                return;
            }
            c.frame = frame + 1;
            c.realtime = c.routine.Current is WaitForSecondsRealtime;
            // A yielded IEnumerator is not a YieldInstruction, so here it only waits one frame,
            // whereas Unity runs it as a nested coroutine and resumes the outer one when it ends.
            c.until = (c.realtime ? realClock : clock) + ((c.routine.Current as YieldInstruction)?.seconds ?? 0);
        }

        /// <summary>Awake once, then OnEnable, for a behaviour whose object is active (deferred while a scene is built).</summary>
        internal static void Wake(MonoBehaviour b)
        {
            if (building || !b.gameObject.activeInHierarchy) return;
            if (!b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            if (b.enabled && b.gameObject.activeInHierarchy) Call(b, "OnEnable");
        }

        internal static void Wake(GameObject g)
        {
            foreach (MonoBehaviour b in g.GetComponents<MonoBehaviour>()) Wake(b);
            foreach (Transform t in g.transform.children.ToArray())
                if (t.gameObject.activeSelf) Wake(t.gameObject);
        }

        /// <summary>An object leaving the hierarchy's active part: OnDisable, and its coroutines end.</summary>
        internal static void Sleep(GameObject g)
        {
            if (building) return;
            routines.RemoveAll(c => c.owner.gameObject == g);
            foreach (MonoBehaviour b in g.GetComponents<MonoBehaviour>())
                if (b.awoken && b.enabled) Call(b, "OnDisable");
            foreach (Transform t in g.transform.children.ToArray())
                if (t.gameObject.activeSelf) Sleep(t.gameObject);
        }

        static void Remove(GameObject g)
        {
            if (!g) return;
            if (g.activeInHierarchy) Sleep(g);
            g.transform.parent?.children.Remove(g.transform);
            Kill(g);
        }

        static void Kill(GameObject g)
        {
            // No OnDestroy message reaches the scripts of a removed object here, unlike Unity,
            // which calls OnDestroy on them.
            g.destroyed = true;
            objects.Remove(g);
            foreach (Component c in g.components) c.destroyed = true;
            foreach (Transform t in g.transform.children) Kill(t.gameObject);
        }

        internal static GameObject Clone(GameObject original, Transform parent)
        {
            var g = new GameObject(original.name) { tag = original.tag, layer = original.layer, activeSelf = original.activeSelf };
            g.transform.SetParent(parent);
            g.transform.localPosition = original.transform.localPosition;
            g.transform.localRotation = original.transform.localRotation;
            foreach (Component c in original.components.Where(c => !(c is Transform)))
            {
                var copy = (Component)c.Copy();
                copy.gameObject = g;
                copy.awoken = copy.started = false;
                g.components.Add(copy);
            }
            foreach (Transform t in original.transform.children) Clone(t.gameObject, g.transform);
            return g;
        }

        /// <summary>Unloads every object not kept by DontDestroyOnLoad, builds the scene, then wakes it.</summary>
        static void LoadPendingScene()
        {
            int index = SceneManager.pending;
            if (index < 0) return;
            SceneManager.pending = -1;
            foreach (GameObject g in objects.ToArray())
                if (g.transform.parent == null && !g.kept) Remove(g);
            int first = objects.Count;
            building = true;
            try { SceneManager.buildSettings[index](); }
            finally { building = false; }
            SceneManager.active = index;
            foreach (GameObject g in objects.Skip(first).ToArray())
                foreach (MonoBehaviour b in g.GetComponents<MonoBehaviour>())
                    if (!b.awoken) Wake(b);
        }
    }
}
