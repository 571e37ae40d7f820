// Stand-in for the Unity engine's player loop, for a host (the example, the tests) to drive:
// the build's scene table, frames with Start, Update, coroutines and OnGUI passes, triggers,
// posted clicks, deferred destroys and scene loads, and the lines the engine reports.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>A scene of the build: its index, its name and the code that builds its objects.</summary>
    public record Scene(int buildIndex, string name, Action build);

    public static class Engine
    {
        /// <summary>Receives each scene load, URL, log line, error and the quit.</summary>
        public static Action<string> output = _ => { };
        public static bool quit;
        /// <summary>What the last GUI pass drew, in order.</summary>
        public static readonly List<string> drawn = new List<string>();

        internal static List<Scene> scenes = new List<Scene>();
        public static Scene loadedScene { get; private set; }
        /// <summary>The loaded scene's objects.</summary>
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> doomed = new List<Object>();
        internal static Vector3? click;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int frame;
            public float until;
        }

        static readonly List<Routine> routines = new List<Routine>();
        static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static Scene pending;
        static AsyncOperation pendingLoad;
        static int frameCount;

        /// <summary>Starts a run: static state as at launch, PlayerPrefs from that file, scene 0 loaded.</summary>
        public static void Begin(IEnumerable<Scene> table, string prefsFile)
        {
            scenes = table.ToList();
            quit = false;
            Time.timeScale = 1;
            Time.time = 0;
            AudioListener.volume = 1;
            GUI.skin = null;
            click = null;
            PlayerPrefs.Load(prefsFile);
            Load(scenes.First(s => s.buildIndex == 0));
        }

        /// <summary>The loaded scene's first object of that name, active or not, else null.</summary>
        public static GameObject Find(string name) => objects.FirstOrDefault(o => o.name == name);

        /// <summary>Posts a click at a screen point, for the next frame's GUI event pass.</summary>
        public static void Click(float x, float y) => click = new Vector3(x, y, 0);

        /// <summary>
        /// Runs one frame of that many unscaled seconds: Start where due, Update, coroutines, an
        /// OnGUI pass with the posted click if any, a paint pass, then destroys and scene loads.
        /// </summary>
        public static void Frame(float step)
        {
            frameCount++;
            Time.deltaTime = step * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (var script in Live().Where(started.Add).ToList())
                Call(script, "Start");
            foreach (var script in Live())
                Call(script, "Update");
            foreach (var routine in routines.ToList())
                if (routine.frame < frameCount && Time.time >= routine.until && !(routine.body.Current is AsyncOperation { isDone: false }))
                    Step(routine);
            if (click != null) Pass();
            click = null;
            Pass();
            EndFrame();
        }

        /// <summary>
        /// A meets B: the scripts on each get OnTriggerEnter with the other's Collider, or
        /// OnTriggerExit when they part. False when either is inactive or has no Collider.
        /// </summary>
        public static bool Touch(GameObject a, GameObject b, bool enter)
        {
            var colliderA = a.GetComponent<Collider>();
            var colliderB = b.GetComponent<Collider>();
            if (!a.activeInHierarchy || !b.activeInHierarchy || colliderA == null || colliderB == null) return false;
            string handler = enter ? "OnTriggerEnter" : "OnTriggerExit";
            foreach (var script in a.GetComponents<MonoBehaviour>()) Call(script, handler, colliderB);
            foreach (var script in b.GetComponents<MonoBehaviour>()) Call(script, handler, colliderA);
            return true;
        }

        /// <summary>
        /// Calls the script's method of that name, whatever its access, as the engine does; one
        /// that returns IEnumerator runs as a coroutine. An exception is reported, not thrown.
        /// </summary>
        public static void Call(MonoBehaviour script, string name, params object[] args)
        {
            var key = (script.GetType(), name);
            if (!methods.TryGetValue(key, out var method))
                methods[key] = method = key.Item1.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null) return;
            object result = null;
            if (Guard(() => result = method.Invoke(script, args)) && result is IEnumerator routine)
                StartCoroutine(script, routine);
        }

        internal static void Say(string line) => output(line);

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var routine = new Routine { owner = owner, body = body };
            routines.Add(routine);
            Step(routine);
        }

        /// <summary>Queues a load for the end of the frame; a scene the build lacks is an error.</summary>
        internal static AsyncOperation Pend(Scene scene, string asked, AsyncOperation operation)
        {
            if (scene == null)
            {
                Say($"error: scene '{asked}' is not in the build");
                return null;
            }
            pending = scene;
            pendingLoad = operation;
            return operation;
        }

        static IEnumerable<MonoBehaviour> Live() =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<MonoBehaviour>()).Where(s => s.enabled).ToList();

        static bool Guard(Action action)
        {
            try
            {
                action();
                return true;
            }
            catch (Exception e)
            {
                var cause = e is TargetInvocationException ? e.InnerException : e;
                Say($"exception: {cause.GetType().Name}: {cause.Message}");
                return false;
            }
        }

        /// <summary>Runs a coroutine to its next yield and sets when it resumes; it ends with its object.</summary>
        static void Step(Routine routine)
        {
            bool more = false;
            if (!routine.owner.gameObject.destroyed) Guard(() => more = routine.body.MoveNext());
            if (!more)
            {
                routines.Remove(routine);
                return;
            }
            routine.frame = frameCount;
            routine.until = Time.time + (routine.body.Current is WaitForSeconds wait ? wait.seconds : 0);
        }

        static void Pass()
        {
            drawn.Clear();
            foreach (var script in Live()) Call(script, "OnGUI");
        }

        static void EndFrame()
        {
            foreach (var obj in doomed)
            {
                if (obj is GameObject gameObject)
                {
                    gameObject.destroyed = true;
                    objects.Remove(gameObject);
                }
                else if (obj is Component component) component.gameObject.components.Remove(component);
            }
            doomed.Clear();
            if (pending == null) return;
            if (pendingLoad != null && pendingLoad.progress < 0.9f)
                pendingLoad.progress = Math.Min(0.9f, pendingLoad.progress + 0.3f);
            else Load(pending);
        }

        /// <summary>Replaces the loaded scene, its objects and coroutines, with the new one's.</summary>
        static void Load(Scene scene)
        {
            foreach (var obj in objects) obj.destroyed = true;
            objects.Clear();
            routines.Clear();
            started.Clear();
            doomed.Clear();
            drawn.Clear();
            if (pendingLoad != null)
            {
                pendingLoad.progress = 1;
                pendingLoad.isDone = true;
            }
            pending = null;
            pendingLoad = null;
            loadedScene = scene;
            Say($"scene {scene.buildIndex} \"{scene.name}\" loaded");
            scene.build();
        }
    }
}
