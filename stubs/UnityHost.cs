// Stand-in for the Unity engine's own player loop: runs frames (Start, Update, triggers, Invokes,
// coroutines), clicks, key presses, and clears the scene between tests. No script calls it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Analytics;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class UnityHost
    {
        private sealed class PendingInvoke
        {
            public MonoBehaviour owner;
            public string method;
            public float due;
            public long order;
        }

        public static float frameTime = 0.02f;
        public static bool quitRequested;

        internal static int frameCount;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
        private static long invokeCount;
        // Collider pairs (by id) that overlapped on the previous frame
        private static HashSet<(int, int)> overlapping = new HashSet<(int, int)>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        // The live objects
        public static IReadOnlyList<GameObject> sceneObjects => objects.ToArray();

        public static void RunFrame()
        {
            frameCount++;
            Time.deltaTime = frameTime * Time.timeScale;
            Time.now += Time.deltaTime;

            // Start, once, for scripts awoken before this frame began
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (!mb.destroyed && mb.awoken && !mb.started && mb.enabled && mb.gameObject.activeSelf)
                {
                    mb.started = true;
                    Call(mb, "Start");
                }
            }
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (!mb.destroyed && mb.started && mb.enabled && mb.gameObject.activeSelf)
                {
                    Call(mb, "Update");
                }
            }
            TestTriggers();
            RunInvokes();
            RunCoroutines();
        }

        // Runs whole frames for that many unscaled seconds, stopping once a quit is requested
        public static void RunSeconds(float seconds)
        {
            int frames = (int)Math.Round(seconds / frameTime);
            for (int i = 0; i < frames && !quitRequested; i++)
            {
                RunFrame();
            }
        }

        // Sends OnMouseDown to the target's scripts when it is live, active and has an enabled Collider
        public static void Click(GameObject target)
        {
            if (target == null || !target.activeSelf)
            {
                return;
            }
            if (!target.components.Any(c => c is Collider col && col.enabled))
            {
                return;
            }
            foreach (Component c in target.components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.destroyed)
                {
                    Call(mb, "OnMouseDown");
                }
            }
        }

        // Runs one frame during which Input.GetKeyDown(key) is true
        public static void PressKey(KeyCode key)
        {
            Input.keysDown.Add(key);
            try
            {
                RunFrame();
            }
            finally
            {
                Input.keysDown.Clear();
            }
        }

        // Clears everything between tests, kept objects too
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
            {
                Object.Destroy(go);
            }
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            invokes.Clear();
            overlapping.Clear();
            Input.keysDown.Clear();
            Time.now = 0;
            Time.deltaTime = 0;
            Time.timeScale = 1;
            frameCount = 0;
            SceneManager.activeScene = "";
            quitRequested = false;
            PlayerPrefs.Unload();
            Social.Reset();
            AnalyticsEvent.levelsCompleted.Clear();
            StoreStandIn.Reset();
            AudioListener.volume = 1;
        }

        internal static void Awake(MonoBehaviour mb)
        {
            mb.awoken = true;
            Call(mb, "Awake");
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float due)
        {
            invokes.Add(new PendingInvoke { owner = owner, method = method, due = due, order = invokeCount++ });
        }

        // Runs a coroutine to its next yield and notes when it resumes
        internal static void Step(Coroutine co)
        {
            if (!co.routine.MoveNext())
            {
                co.done = true;
                return;
            }
            if (co.routine.Current is WaitForSeconds wait)
            {
                co.waitsTime = true;
                co.resumeTime = Time.time + wait.seconds;
            }
            else
            {
                co.waitsTime = false;
                co.resumeFrame = frameCount + 1;
            }
        }

        // OnTriggerEnter for collider pairs that came to overlap this frame, one of them a trigger
        private static void TestTriggers()
        {
            List<Collider> colliders = new List<Collider>();
            foreach (GameObject go in objects)
            {
                if (go.activeSelf)
                {
                    colliders.AddRange(go.components.OfType<Collider>().Where(c => c.enabled));
                }
            }
            HashSet<(int, int)> now = new HashSet<(int, int)>();
            List<(Collider, Collider)> entered = new List<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i];
                    Collider b = colliders[j];
                    if (ReferenceEquals(a.gameObject, b.gameObject) || !(a.isTrigger || b.isTrigger))
                    {
                        continue;
                    }
                    if (Vector3.Distance(a.transform.position, b.transform.position) > a.radius + b.radius)
                    {
                        continue;
                    }
                    (int, int) key = a.id < b.id ? (a.id, b.id) : (b.id, a.id);
                    now.Add(key);
                    if (!overlapping.Contains(key))
                    {
                        entered.Add((a, b));
                    }
                }
            }
            overlapping = now;
            foreach ((Collider a, Collider b) in entered)
            {
                SendTrigger(a.gameObject, b);
                SendTrigger(b.gameObject, a);
            }
        }

        private static void SendTrigger(GameObject go, Collider other)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.destroyed)
                {
                    MethodInfo m = FindMethod(mb.GetType(), "OnTriggerEnter", typeof(Collider));
                    m?.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, new object[] { other }, null);
                }
            }
        }

        // Invokes due by now, in due order; they fire on inactive objects, not on destroyed ones
        private static void RunInvokes()
        {
            float now = Time.time;
            List<PendingInvoke> due = invokes.Where(i => i.due <= now).OrderBy(i => i.due).ThenBy(i => i.order).ToList();
            invokes.RemoveAll(i => due.Contains(i));
            foreach (PendingInvoke i in due)
            {
                if (i.owner.destroyed)
                {
                    continue;
                }
                if (!Call(i.owner, i.method))
                {
                    Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
                }
            }
        }

        // Resumes coroutines that yielded null on an earlier frame or whose wait has passed
        private static void RunCoroutines()
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (!co.done && co.owner.destroyed)
                {
                    co.done = true;
                }
                if (!co.done && (co.waitsTime ? co.resumeTime <= Time.time : co.resumeFrame <= frameCount))
                {
                    Step(co);
                }
                if (co.done)
                {
                    coroutines.Remove(co);
                }
            }
        }

        // Calls a script's method without arguments by name, private too; false when it has none.
        // Exceptions from the script pass through.
        private static bool Call(MonoBehaviour mb, string name)
        {
            MethodInfo m = FindMethod(mb.GetType(), name);
            m?.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, null, null);
            return m != null;
        }

        // Looks a method up the class chain, cached per type and name
        private static MethodInfo FindMethod(Type type, string name, params Type[] parameters)
        {
            if (!methods.TryGetValue((type, name), out MethodInfo m))
            {
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                for (Type t = type; t != null && m == null; t = t.BaseType)
                {
                    m = t.GetMethod(name, flags, null, parameters, null);
                }
                methods[(type, name)] = m;
            }
            return m;
        }
    }
}
