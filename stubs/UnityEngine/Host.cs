// Stands in for the Unity player loop (frames, messages, coroutines, scene loading, Time, SceneManager); Host is the stand-in-only entry that runs it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Runs frames for the example and the tests. A frame: game time advances; a pending scene load
    /// happens; Start for the components not yet started; Update; coroutines waiting on yield null,
    /// WaitForSeconds (game time) or a CustomYieldInstruction resume; destroyed objects go; coroutines
    /// waiting on WaitForEndOfFrame resume. Exceptions in game code are logged, as Unity does.
    /// </summary>
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Object> doomed = new List<Object>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        internal static string pendingScene;
        internal static string activeScene = "";
        internal static double time;
        static bool inFrame;
        static bool endOfFrame;

        /// <summary>
        /// Drops every object, coroutine, registered scene and scene handler without messages, and
        /// puts time, reachability, PlayerPrefs (re-read from its file) and the outside stand-ins
        /// back to their start.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                foreach (Component component in go.components)
                {
                    component.destroyed = true;
                }
            }
            objects.Clear();
            foreach (Coroutine c in coroutines)
            {
                c.done = true;
            }
            coroutines.Clear();
            doomed.Clear();
            scenes.Clear();
            pendingScene = null;
            activeScene = "";
            time = 0;
            Time.deltaTime = 0f;
            Time.frameCount = 0;
            SceneManager.Forget();
            PlayerPrefs.Forget();
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            Screen.width = 1080;
            Screen.height = 1920;
            AndroidActivity.Reset();
            TalkingDataGA.events.Clear();
            UIButton.current = null;
            UIPopupList.current = null;
            Localization.Forget();
        }

        /// <summary>
        /// SceneManager.LoadScene(name) runs build, which makes the scene's objects.
        /// </summary>
        public static void RegisterScene(string name, Action build)
        {
            scenes[name] = build;
        }

        public static void Frame(float deltaTime = 1f / 30f)
        {
            Time.frameCount++;
            time += deltaTime;
            Time.deltaTime = deltaTime;
            inFrame = true;
            endOfFrame = false;
            try
            {
                if (pendingScene != null)
                {
                    LoadScene();
                }
                bool any = true;
                while (any)
                {
                    any = false;
                    foreach (MonoBehaviour b in Behaviours())
                    {
                        if (b.live && !b.started)
                        {
                            b.started = true;
                            Message(b, "Start", null);
                            any = true;
                        }
                    }
                }
                foreach (MonoBehaviour b in Behaviours())
                {
                    if (b.live && b.started)
                    {
                        Message(b, "Update", null);
                    }
                }
                Resume(false);
                DestroyDoomed();
                endOfFrame = true;
                Resume(true);
                DestroyDoomed();
            }
            finally
            {
                inFrame = false;
                endOfFrame = false;
            }
        }

        public static void Frames(int count, float deltaTime = 1f / 30f)
        {
            for (int i = 0; i < count; i++)
            {
                Frame(deltaTime);
            }
        }

        /// <summary>
        /// Runs frames, sleeping 1 ms of real time before each so that other threads get their
        /// replies in, until done() or maxGameSeconds of game time have passed. Returns done().
        /// </summary>
        public static bool RunUntil(Func<bool> done, float maxGameSeconds = 60f)
        {
            double end = time + maxGameSeconds;
            while (!done() && time < end)
            {
                Thread.Sleep(1);
                Frame();
            }
            return done();
        }

        /// <summary>
        /// Sends OnApplicationPause(paused) to the components of the active objects.
        /// </summary>
        public static void Pause(bool paused)
        {
            Broadcast("OnApplicationPause", new object[] { paused });
        }

        /// <summary>
        /// Sends OnApplicationQuit to the components of the active objects.
        /// </summary>
        public static void Quit()
        {
            Broadcast("OnApplicationQuit", null);
        }

        static void Broadcast(string name, object[] args)
        {
            foreach (MonoBehaviour b in Behaviours())
            {
                if (!b.destroyed && b.gameObject.activeInHierarchy)
                {
                    Message(b, name, args);
                }
            }
        }

        static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in objects.ToArray())
            {
                foreach (Component component in go.components)
                {
                    if (component is MonoBehaviour b)
                    {
                        list.Add(b);
                    }
                }
            }
            return list;
        }

        // Destroys the root objects not kept by DontDestroyOnLoad, builds the scene, makes it the
        // active one and raises sceneLoaded.
        static void LoadScene()
        {
            string name = pendingScene;
            pendingScene = null;
            Action build;
            if (!scenes.TryGetValue(name, out build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded: it was not registered with Host.RegisterScene.");
                return;
            }
            foreach (GameObject go in objects.ToArray())
            {
                if (go.transform.parent is null && !go.keep)
                {
                    DestroyNow(go);
                }
            }
            build();
            activeScene = name;
            try
            {
                SceneManager.Loaded(new Scene(name));
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        // ---- messages ----

        /// <summary>
        /// Calls the named method of the most derived class that declares one, public or not, with
        /// the argument if it takes one. A method that returns an IEnumerator runs as a coroutine.
        /// Returns whether there was such a method.
        /// </summary>
        internal static bool Message(Object target, string name, object[] args)
        {
            MethodInfo method = FindMessage(target.GetType(), name);
            if (method is null)
            {
                return false;
            }
            try
            {
                int count = method.GetParameters().Length;
                object result = method.Invoke(target, count == 0 ? null : args ?? new object[count]);
                if (result is IEnumerator routine && target is MonoBehaviour owner)
                {
                    StartCoroutine(owner, routine);
                }
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
            return true;
        }

        static MethodInfo FindMessage(Type type, string name)
        {
            MethodInfo found;
            if (!messages.TryGetValue((type, name), out found))
            {
                for (Type t = type; found is null && t != null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject); t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (m.Name == name && m.GetParameters().Length <= 1)
                        {
                            found = m;
                            break;
                        }
                    }
                }
                messages[(type, name)] = found;
            }
            return found;
        }

        // ---- activation ----

        internal static void Awaken(MonoBehaviour b)
        {
            b.awoken = true;
            Message(b, "Awake", null);
            Refresh(b);
        }

        /// <summary>
        /// Applies a change of activeInHierarchy to go and its children: Awake (once) and OnEnable
        /// when it becomes active, OnDisable and the end of its coroutines when it becomes inactive.
        /// </summary>
        internal static void Activate(GameObject go)
        {
            bool active = go.activeInHierarchy;
            if (active != go.activated && !go.destroyed)
            {
                go.activated = active;
                foreach (Component component in go.components.ToArray())
                {
                    if (go.activeInHierarchy != active)
                    {
                        break;
                    }
                    if (!(component is MonoBehaviour b) || b.destroyed)
                    {
                        continue;
                    }
                    if (!active)
                    {
                        StopAll(b);
                    }
                    if (active && !b.awoken)
                    {
                        Awaken(b);
                    }
                    else
                    {
                        Refresh(b);
                    }
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                Activate(child.gameObject);
            }
        }

        /// <summary>
        /// Sends OnEnable or OnDisable when the component's active-and-enabled state has changed.
        /// </summary>
        internal static void Refresh(Behaviour behaviour)
        {
            MonoBehaviour b = behaviour as MonoBehaviour;
            if (b is null || b.destroyed || b.gameObject is null)
            {
                return;
            }
            bool live = b.awoken && b.enabled && b.gameObject.activeInHierarchy;
            if (live != b.live)
            {
                b.live = live;
                Message(b, live ? "OnEnable" : "OnDisable", null);
            }
        }

        // ---- destruction ----

        internal static void Destroy(Object obj)
        {
            if (!(obj is null) && !obj.destroyed && !doomed.Contains(obj))
            {
                doomed.Add(obj);
            }
        }

        static void DestroyDoomed()
        {
            while (doomed.Count > 0)
            {
                Object[] list = doomed.ToArray();
                doomed.Clear();
                foreach (Object obj in list)
                {
                    DestroyNow(obj);
                }
            }
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
            {
                return;
            }
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray())
                {
                    DestroyNow(child.gameObject);
                }
                foreach (Component component in go.components.ToArray())
                {
                    Kill(component);
                }
                if (go.transform.parent is not null)
                {
                    go.transform.parent.children.Remove(go.transform);
                }
                objects.Remove(go);
                go.destroyed = true;
            }
            else if (obj is Transform)
            {
                Debug.LogError("Destroying the Transform component of a GameObject is not allowed.");
            }
            else if (obj is Component component)
            {
                Kill(component);
                component.gameObject.components.Remove(component);
            }
            else
            {
                obj.destroyed = true;
            }
        }

        static void Kill(Component component)
        {
            if (component is MonoBehaviour b && !b.destroyed)
            {
                StopAll(b);
                if (b.live)
                {
                    b.live = false;
                    Message(b, "OnDisable", null);
                }
                if (b.awoken)
                {
                    Message(b, "OnDestroy", null);
                }
            }
            component.destroyed = true;
        }

        // ---- serialized fields ----

        /// <summary>
        /// Gives the fields that Unity serializes the values a scene or asset would load them with:
        /// "" for a null string, an empty array or list, a new instance of a [Serializable] class.
        /// </summary>
        internal static void InitFields(object target, int depth)
        {
            if (depth > 7)
            {
                return;
            }
            for (Type t = target.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (field.IsInitOnly || field.IsDefined(typeof(NonSerializedAttribute), false) || !(field.IsPublic || field.IsDefined(typeof(SerializeField), false))
                        || field.GetValue(target) != null)
                    {
                        continue;
                    }
                    Type type = field.FieldType;
                    object value = null;
                    if (type == typeof(string))
                    {
                        value = "";
                    }
                    else if (type.IsArray && type.GetArrayRank() == 1 && Serialized(type.GetElementType()))
                    {
                        value = Array.CreateInstance(type.GetElementType(), 0);
                    }
                    else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) && Serialized(type.GetGenericArguments()[0]))
                    {
                        value = Activator.CreateInstance(type);
                    }
                    else if (type.IsClass && Serialized(type) && !typeof(Object).IsAssignableFrom(type) && type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                    {
                        value = Activator.CreateInstance(type, true);
                        InitFields(value, depth + 1);
                    }
                    if (value != null)
                    {
                        field.SetValue(target, value);
                    }
                }
            }
        }

        static bool Serialized(Type type)
        {
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || typeof(Object).IsAssignableFrom(type)
                || (!type.IsGenericType && !type.IsAbstract && !type.IsArray && type.IsDefined(typeof(SerializableAttribute), false));
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine is null)
            {
                throw new ArgumentNullException(nameof(routine));
            }
            if (owner.destroyed || !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine(owner, routine);
            coroutines.Add(c);
            Step(c);
            return c;
        }

        /// <summary>
        /// A stopped coroutine never resumes, nor do the coroutines that wait for it.
        /// </summary>
        internal static void Stop(Coroutine c)
        {
            if (c is not null)
            {
                c.done = true;
            }
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (Coroutine c in coroutines)
            {
                if (ReferenceEquals(c.owner, owner))
                {
                    c.done = true;
                }
            }
        }

        static void Resume(bool atEndOfFrame)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done || c.waitFor is not null || c.atEndOfFrame != atEndOfFrame)
                {
                    continue;
                }
                if (atEndOfFrame ? c.frame <= Time.frameCount : c.frame <= Time.frameCount && time >= c.until)
                {
                    Step(c);
                }
            }
            coroutines.RemoveAll(c => c.done);
        }

        /// <summary>
        /// Runs the coroutine to its next wait. A yielded IEnumerator (a CustomYieldInstruction is
        /// one) runs inside it, so a finished one lets it go on at once.
        /// </summary>
        static void Step(Coroutine c)
        {
            c.waitFor = null;
            c.atEndOfFrame = false;
            c.until = 0;
            try
            {
                while (!c.done)
                {
                    IEnumerator top = c.stack[c.stack.Count - 1];
                    bool more = top.MoveNext();
                    if (c.done)
                    {
                        return;
                    }
                    if (!more)
                    {
                        c.stack.RemoveAt(c.stack.Count - 1);
                        if (c.stack.Count == 0)
                        {
                            Finish(c);
                        }
                        continue;
                    }
                    object yielded = top.Current;
                    if (yielded is IEnumerator nested)
                    {
                        c.stack.Add(nested);
                        continue;
                    }
                    if (yielded is Coroutine other)
                    {
                        if (!other.finished)
                        {
                            c.waitFor = other;
                            other.waiters.Add(c);
                            return;
                        }
                        continue;
                    }
                    if (yielded is WaitForEndOfFrame)
                    {
                        c.atEndOfFrame = true;
                        c.frame = inFrame && !endOfFrame ? Time.frameCount : Time.frameCount + 1;
                        Requeue(c);
                        return;
                    }
                    c.frame = Time.frameCount + 1;
                    if (yielded is WaitForSeconds wait)
                    {
                        c.until = time + wait.seconds;
                    }
                    Requeue(c);
                    return;
                }
            }
            catch (Exception e)
            {
                c.done = true;
                Debug.LogException(e);
            }
        }

        /// <summary>
        /// As in Unity, coroutines that wait for a frame resume in the order they began to wait,
        /// not in the order they were started.
        /// </summary>
        static void Requeue(Coroutine c)
        {
            coroutines.Remove(c);
            coroutines.Add(c);
        }

        static void Finish(Coroutine c)
        {
            c.done = true;
            c.finished = true;
            foreach (Coroutine waiter in c.waiters)
            {
                if (!waiter.done && ReferenceEquals(waiter.waitFor, c))
                {
                    Step(waiter);
                }
            }
            c.waiters.Clear();
        }
    }

    /// <summary>
    /// A running coroutine, as StartCoroutine returns it; yielding it waits for its end.
    /// </summary>
    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        internal readonly List<IEnumerator> stack = new List<IEnumerator>();
        internal readonly List<Coroutine> waiters = new List<Coroutine>();
        internal bool done;
        internal bool finished;
        internal Coroutine waitFor;
        internal bool atEndOfFrame;
        internal int frame;
        internal double until;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Add(routine);
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame
    {
    }

    /// <summary>
    /// Yielded, it holds the coroutine while keepWaiting is true; it is polled once per frame.
    /// </summary>
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current
        {
            get { return null; }
        }

        public bool MoveNext()
        {
            return keepWaiting;
        }

        public virtual void Reset()
        {
        }
    }

    public static class Time
    {
        static readonly Stopwatch clock = Stopwatch.StartNew();

        /// <summary>Game time: the sum of the frames' deltaTime.</summary>
        public static float time
        {
            get { return (float)Host.time; }
        }

        public static float deltaTime { get; internal set; }

        public static int frameCount { get; internal set; }

        public static float realtimeSinceStartup
        {
            get { return (float)clock.Elapsed.TotalSeconds; }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
    }

    public struct Scene
    {
        internal Scene(string name)
        {
            this.name = name;
        }

        public string name { get; }
    }

    public static class SceneManager
    {
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        /// <summary>
        /// Takes effect at the start of the next frame (the scene must be registered with
        /// Host.RegisterScene).
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            Host.pendingScene = sceneName;
        }

        public static Scene GetActiveScene()
        {
            return new Scene(Host.activeScene);
        }

        internal static void Loaded(Scene scene)
        {
            Action<Scene, LoadSceneMode> handlers = sceneLoaded;
            if (handlers != null)
            {
                handlers(scene, LoadSceneMode.Single);
            }
        }

        internal static void Forget()
        {
            sceneLoaded = null;
        }
    }
}
