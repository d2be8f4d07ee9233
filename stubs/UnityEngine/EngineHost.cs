// A plain stand-in for the Unity engine API, written for this project: EngineHost, the host's
// handle on the engine (configuration, scene loading, frames, input), and the scene bookkeeping
// behind it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    // What the host (the example program or a test) uses to drive the engine.
    public static class EngineHost
    {
        // Where print and Debug.Log output goes.
        public static Action<string> Log = Console.WriteLine;

        // Builds a scene's objects by name during a load; Awake follows once it returns.
        public static Action<string> SceneBuilder;

        // Asked first by Resources.Load; may return a prefab (see CreatePrefab) or null.
        public static Func<string, GameObject> PrefabProvider;

        // Folder of Resources.Load's files; file of PlayerPrefs (none: memory only); Application.dataPath.
        public static string ResourcesPath;
        public static string PlayerPrefsPath;
        public static string DataPath;

        internal static int ScreenWidth = 1024;
        internal static int ScreenHeight = 768;

        // Game time per frame.
        public static float DeltaTime = 1f / 30;

        // What Input reports, kept until the host changes it.
        public static Touch[] Touches;
        public static Vector3 MousePosition;

        // A GameObject outside the scene: not found, not updated, never awakened. Objects parented
        // under it leave the scene too. Instantiate makes a live scene copy.
        public static GameObject CreatePrefab(string name)
        {
            GameObject go = new GameObject(name);
            go.isPrefab = true;
            Scene.roots.Remove(go);
            return go;
        }

        // Replaces the scene at once: every object destroyed (OnDestroy), SceneBuilder(name), Awake.
        public static void LoadScene(string name)
        {
            Scene.LoadScene(name);
        }

        // One frame: Start, Update, coroutines, InvokeRepeating, LateUpdate, OnGUI, destroys, a
        // pending level load.
        public static void Frame()
        {
            Scene.Frame();
        }

        public static void RunFrames(int n)
        {
            for (int i = 0; i < n; i++)
                Scene.Frame();
        }

        // Frames until s seconds of game time have passed.
        public static void RunSeconds(float s)
        {
            double end = Scene.time + s;
            while (Scene.time + Scene.Epsilon < end)
                Scene.Frame();
        }

        // A press makes GetMouseButtonDown true during the next frame.
        public static void SetMouseButton(int button, bool down)
        {
            if (down && !Input.mouseHeld.Contains(button))
                Input.mousePressed.Add(button);
            if (down)
                Input.mouseHeld.Add(button);
            else
                Input.mouseHeld.Remove(button);
        }

        // A press or release makes GetButtonDown or GetButtonUp true during the next frame.
        public static void SetButton(string name, bool down)
        {
            if (down && Input.buttonHeld.Add(name))
                Input.buttonPressed.Add(name);
            else if (!down && Input.buttonHeld.Remove(name))
                Input.buttonReleased.Add(name);
        }

        public static void SetAxis(string name, float value)
        {
            Input.axes[name] = value;
        }

        // A GUI.Button drawn with this label in the next frame returns true.
        public static void PressGuiButton(string label)
        {
            GUI.pressed.Add(label);
        }

        // What physics does when two triggers meet or part: a's behaviours get OnTriggerEnter/Exit
        // with b's collider and b's with a's (a BoxCollider is added where there is none).
        public static void Trigger(GameObject a, GameObject b, bool enter)
        {
            Collider ca = a.GetComponent<Collider>() ?? a.AddComponent<BoxCollider>();
            Collider cb = b.GetComponent<Collider>() ?? b.AddComponent<BoxCollider>();
            string message = enter ? "OnTriggerEnter" : "OnTriggerExit";
            Messages.Broadcast(a, message, cb, true);
            Messages.Broadcast(b, message, ca, true);
        }

        // The live scene roots, inactive ones included.
        public static IEnumerable<GameObject> RootObjects
        {
            get { return Scene.roots.ToArray(); }
        }

        // An object's components (its Transform first), as they are now.
        public static IEnumerable<Component> Components(GameObject go)
        {
            return go.components.ToArray();
        }

        // For tests: the scene gone at once (no OnDestroy), coroutines, invokes and input cleared,
        // time back to 0, the PlayerPrefs cache dropped.
        public static void Reset()
        {
            Scene.Reset();
        }
    }

    // The scene and the frame loop.
    internal static class Scene
    {
        internal const double Epsilon = 1e-6;

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<AsyncOperation> pendingOperations = new List<AsyncOperation>();
        internal static string pendingLevel;
        internal static string levelName = "";
        // True while SceneBuilder runs: Awake waits until it returns.
        internal static bool building;
        internal static double time;
        internal static int frame;

        internal sealed class Invocation
        {
            internal MonoBehaviour owner;
            internal string methodName;
            internal double next;
            internal float rate;
        }

        internal static void Frame()
        {
            frame++;
            Time.deltaTime = EngineHost.DeltaTime;
            time += EngineHost.DeltaTime;
            Input.BeginFrame();
            foreach (MonoBehaviour b in Behaviours())
            {
                if (b.destroyed || !b.awakened || b.started || !b.enabled || !b.go.activeInHierarchy || !b.go.inScene)
                    continue;
                b.started = true;
                Messages.CallIfPresent(b, "Start");
            }
            Run("Update");
            RunCoroutines();
            RunInvokes();
            Run("LateUpdate");
            Run("OnGUI");
            // a press that no button of this frame took is lost
            GUI.pressed.Clear();
            ProcessDestroyQueue();
            if (pendingLevel != null)
            {
                string name = pendingLevel;
                AsyncOperation[] operations = pendingOperations.ToArray();
                pendingLevel = null;
                pendingOperations.Clear();
                LoadScene(name);
                foreach (AsyncOperation op in operations)
                    op.isDone = true;
            }
            Input.EndFrame();
        }

        static void Run(string message)
        {
            foreach (MonoBehaviour b in Behaviours())
                if (!b.destroyed && b.started && b.enabled && b.go.activeInHierarchy && b.go.inScene)
                    Messages.CallIfPresent(b, message);
        }

        // The behaviours on active scene objects, as they are now.
        static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in ActiveObjects())
                foreach (Component c in go.components)
                    if (c is MonoBehaviour mb)
                        list.Add(mb);
            return list;
        }

        // Active scene objects, depth first from the roots.
        internal static List<GameObject> ActiveObjects()
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject root in roots.ToArray())
                CollectActive(root, list);
            return list;
        }

        static void CollectActive(GameObject go, List<GameObject> list)
        {
            if (go.destroyed || !go.activeSelf)
                return;
            list.Add(go);
            foreach (Transform child in go.transform.children)
                CollectActive(child.go, list);
        }

        static void CollectAll(GameObject go, List<GameObject> list)
        {
            list.Add(go);
            foreach (Transform child in go.transform.children)
                CollectAll(child.go, list);
        }

        internal static void Awake(MonoBehaviour b)
        {
            if (b.awakened)
                return;
            b.awakened = true;
            Messages.CallIfPresent(b, "Awake");
        }

        // Awake for the behaviours of an active object and its active descendants.
        internal static void AwakeTree(GameObject go)
        {
            if (go.destroyed || !go.activeSelf)
                return;
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed)
                    Awake(mb);
            foreach (Transform child in go.transform.children.ToArray())
                AwakeTree(child.go);
        }

        // ---- Instantiate

        // A copy of the hierarchy as a new scene root; fields of the copied components that point
        // into the source hierarchy are pointed at the copies.
        internal static Object Instantiate(GameObject source, Vector3 position, Quaternion rotation, Component wanted)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject clone = CloneTree(source, null, map);
            clone.name = source.name + "(Clone)";
            clone.transform.localPosition = position;
            clone.transform.localRotation = rotation;
            foreach (Object copy in map.Values)
                if (copy is Component c && !(c is Transform))
                    Remap(c, map);
            if (!building)
                AwakeTree(clone);
            return wanted == null ? clone : map[wanted];
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.name);
            go.tag = source.tag;
            go.layer = source.layer;
            go.active = source.active;
            Transform t = go.transform;
            t.localPosition = source.transform.localPosition;
            t.localRotation = source.transform.localRotation;
            t.localScale = source.transform.localScale;
            if (parent != null)
                t.parent = parent;
            map[source] = go;
            map[source.transform] = t;
            foreach (Component c in source.components)
            {
                if (c is Transform)
                    continue;
                Component copy = (Component)c.ShallowCopy();
                copy.go = go;
                copy.destroyed = false;
                if (copy is MonoBehaviour mb)
                {
                    mb.awakened = false;
                    mb.started = false;
                }
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in source.transform.children.ToArray())
                CloneTree(child.go, t, map);
            return go;
        }

        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = c.GetType(); t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(flags))
                {
                    if (f.FieldType.IsValueType)
                        continue;
                    Object value = f.GetValue(c) as Object;
                    Object copy;
                    if ((object)value != null && map.TryGetValue(value, out copy))
                        f.SetValue(c, copy);
                }
            }
        }

        // ---- Coroutines and invokes

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (routine == null)
                return null;
            if (!owner.go.activeInHierarchy)
            {
                Debug.Log("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine { owner = owner, routine = routine, byName = name };
            coroutines.Add(co);
            Step(co);
            return co;
        }

        // Runs the coroutine to its next yield and notes what it waits for.
        static void Step(Coroutine co)
        {
            co.lastFrame = frame;
            bool more;
            try
            {
                more = co.routine.MoveNext();
            }
            catch (Exception e)
            {
                LogException(e);
                more = false;
            }
            if (!more || co.done)
            {
                co.done = true;
                return;
            }
            object current = co.routine.Current;
            co.waitOn = current;
            if (current is WaitForSeconds w)
                co.resumeAt = time + w.seconds;
            else if (current is WWW www)
                www.Wait();
            else if (current is IEnumerator inner)
                co.waitOn = StartCoroutine(co.owner, inner, null);
        }

        static bool Ready(Coroutine co)
        {
            object w = co.waitOn;
            if (w is WaitForSeconds)
                return time + Epsilon >= co.resumeAt;
            if (w is WWW www)
                return www.isDone;
            if (w is AsyncOperation op)
                return op.isDone;
            if (w is Coroutine other)
                return other.done;
            return true;
        }

        // Each coroutine resumes at most once a frame, never in the frame it last ran.
        static void RunCoroutines()
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done)
                    continue;
                if (co.owner.destroyed || !co.owner.go.inScene || !co.owner.go.activeInHierarchy)
                {
                    co.done = true;
                    continue;
                }
                if (co.lastFrame < frame && Ready(co))
                    Step(co);
            }
            coroutines.RemoveAll(c => c.done);
        }

        internal static void StopInactiveCoroutines()
        {
            foreach (Coroutine co in coroutines)
                if (!co.owner.go.activeInHierarchy)
                    co.done = true;
        }

        static void RunInvokes()
        {
            foreach (Invocation inv in invokes.ToArray())
            {
                if (!invokes.Contains(inv) || inv.owner.destroyed || !inv.owner.go.activeInHierarchy || time + Epsilon < inv.next)
                    continue;
                inv.next = Math.Max(inv.next + inv.rate, time);
                Messages.CallIfPresent(inv.owner, inv.methodName);
            }
            invokes.RemoveAll(inv => inv.owner.destroyed);
        }

        // ---- Destroy and scene loading

        static void ProcessDestroyQueue()
        {
            for (int guard = 0; destroyQueue.Count > 0 && guard < 100; guard++)
            {
                Object[] batch = destroyQueue.ToArray();
                destroyQueue.Clear();
                foreach (Object o in batch)
                    DestroyNow(o, true);
            }
            coroutines.RemoveAll(c => c.owner.destroyed);
            invokes.RemoveAll(inv => inv.owner.destroyed);
        }

        // A GameObject goes with its children; a component leaves its object (not a Transform).
        // OnDestroy is called on behaviours that had their Awake.
        static void DestroyNow(Object o, bool notify)
        {
            if (o.destroyed)
                return;
            if (o is GameObject go)
            {
                List<GameObject> all = new List<GameObject>();
                CollectAll(go, all);
                go.transform.Detach();
                if (notify)
                    foreach (GameObject g in all)
                        foreach (Component c in g.components.ToArray())
                            if (c is MonoBehaviour mb && mb.awakened && !mb.destroyed)
                                Messages.CallIfPresent(mb, "OnDestroy");
                foreach (GameObject g in all)
                {
                    foreach (Component c in g.components)
                        c.destroyed = true;
                    g.destroyed = true;
                }
            }
            else if (o is Transform)
            {
                return;
            }
            else if (o is Component c)
            {
                if (notify && c is MonoBehaviour mb && mb.awakened)
                    Messages.CallIfPresent(mb, "OnDestroy");
                c.destroyed = true;
                c.go.components.Remove(c);
            }
            else
            {
                o.destroyed = true;
            }
        }

        // Destroys every scene object, and whatever their OnDestroy queues or creates.
        static void Teardown(bool notify)
        {
            for (int guard = 0; (roots.Count > 0 || destroyQueue.Count > 0) && guard < 100; guard++)
            {
                List<Object> doomed = new List<Object>(destroyQueue);
                destroyQueue.Clear();
                doomed.AddRange(roots);
                foreach (Object o in doomed)
                    DestroyNow(o, notify);
            }
            coroutines.Clear();
            invokes.Clear();
        }

        internal static void LoadScene(string name)
        {
            Teardown(true);
            levelName = name;
            building = true;
            try
            {
                if (EngineHost.SceneBuilder != null)
                    EngineHost.SceneBuilder(name);
            }
            finally
            {
                building = false;
            }
            foreach (GameObject root in roots.ToArray())
                AwakeTree(root);
        }

        internal static void Reset()
        {
            Teardown(false);
            building = false;
            pendingLevel = null;
            pendingOperations.Clear();
            levelName = "";
            time = 0;
            frame = 0;
            Time.deltaTime = 0;
            Input.Clear();
            EngineHost.Touches = null;
            EngineHost.MousePosition = Vector3.zero;
            GUI.pressed.Clear();
            PlayerPrefs.Drop();
        }

        // As the engine does with a script's exception: logged (the stack trace up to the engine's
        // own calling frames), and the game goes on.
        internal static void LogException(Exception e)
        {
            List<string> lines = new List<string> { e.GetType().Name + ": " + e.Message };
            foreach (string line in (e.StackTrace ?? "").Split('\n'))
            {
                string at = line.TrimStart();
                if (at.StartsWith("at System.Reflection.", StringComparison.Ordinal) || at.StartsWith("at UnityEngine.Scene.", StringComparison.Ordinal) || at.StartsWith("at UnityEngine.Messages.", StringComparison.Ordinal))
                    break;
                lines.Add(line.TrimEnd('\r'));
            }
            Debug.Log(string.Join("\n", lines));
        }
    }
}
