// Stand-in for the Unity engine: the player loop, the simulated clock, coroutines and scene
// loading. Engine itself is host-only: the host (the example or a test) steps its frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Host-only. Runs the scripts as Unity does: Awake when an object comes alive, Start before
    /// its first Update, then each frame FixedUpdate at fixed steps, Update, coroutines,
    /// OnAnimatorIK, LateUpdate and OnPreRender. The clock only moves with the frames.
    /// </summary>
    public static class Engine
    {
        /// <summary>Host-only: the length of one frame in seconds.</summary>
        public const float FrameTime = 0.02f;

        /// <summary>Host-only: every exception a script threw; Unity logs them and goes on.</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();

        internal static long frameCount;
        internal static long fixedSteps;
        internal static bool inFixedUpdate;
        internal static int loading;
        internal static int assetMode;
        private static bool inFrame;
        private static int pendingScene = -1;
        private static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        private static readonly List<Object> toDestroy = new List<Object>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();

        /// <summary>
        /// Game time here is the frame count times a fixed 0.02 s frame, so it never depends on how
        /// long a frame really takes; in Unity, Time.time follows the real frame durations.
        /// </summary>
        internal static double time { get { return frameCount * (double)FrameTime; } }

        /// <summary>Host-only: runs one frame.</summary>
        public static void Frame()
        {
            inFrame = true;
            frameCount++;
            StartPending();
            while ((fixedSteps + 1) * (double)Time.fixedDeltaTime <= time + 1e-9)
            {
                fixedSteps++;
                inFixedUpdate = true;
                Broadcast("FixedUpdate", null);
                inFixedUpdate = false;
            }
            StartPending();
            Broadcast("Update", null);
            RunCoroutines();
            Broadcast("OnAnimatorIK", typeof(Animator));
            Broadcast("LateUpdate", null);
            Broadcast("OnPreRender", typeof(Camera));
            inFrame = false;
            foreach (Object o in toDestroy.ToArray()) DestroyNow(o);
            toDestroy.Clear();
            if (pendingScene >= 0)
            {
                int s = pendingScene;
                pendingScene = -1;
                LoadNow(s);
            }
        }

        /// <summary>Host-only: runs frames for that many seconds of game time, or until the game quits.</summary>
        public static void Run(float seconds)
        {
            long frames = (long)Math.Round(seconds / FrameTime);
            for (long i = 0; i < frames && !Application.isQuitRequested; i++) Frame();
        }

        internal static IEnumerable<GameObject> Live()
        {
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed) yield return go;
        }

        internal static void Created(GameObject go)
        {
            if (assetMode > 0) { go.isAsset = true; return; }
            go.scene = SceneManager.GetActiveScene().buildIndex;
            objects.Add(go);
        }

        internal static void ComponentAdded(Component c)
        {
            if (c.gameObject.isAsset) return;
            if (c is MonoBehaviour) behaviours.Add((MonoBehaviour)c);
            if (loading == 0 && c.gameObject.activeInHierarchy) Awake(c);
        }

        internal static void Activated(GameObject go)
        {
            if (go.isAsset || loading > 0) return;
            foreach (Component c in go.GetComponentsInChildren<Component>()) Awake(c);
        }

        private static void Awake(Component c)
        {
            if (c.awakened || c.destroyed) return;
            c.awakened = true;
            if (c is MonoBehaviour) Send(c, "Awake");
            else if (c is AudioSource) ((AudioSource)c).Awake();
        }

        private static void AwakeAll()
        {
            foreach (GameObject go in Live())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components.ToArray()) Awake(c);
        }

        private static void StartPending()
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (b.started || !b.isActiveAndEnabled) continue;
                b.started = true;
                Send(b, "Start");
            }
        }

        private static void Broadcast(string message, Type requires)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (!b.started || !b.isActiveAndEnabled) continue;
                if (requires != null)
                {
                    Behaviour r = b.GetComponent(requires) as Behaviour;
                    if (r == null || !r.enabled) continue;
                }
                Send(b, message);
            }
        }

        private static void Send(Component c, string message)
        {
            MethodInfo m = FindMessage(c.GetType(), message);
            if (m != null) Call(c, m);
        }

        /// <summary>The message method, looked up from the most derived type up, private ones included.</summary>
        internal static MethodInfo FindMessage(Type type, string message)
        {
            string key = type.FullName + "." + message;
            MethodInfo m;
            if (messages.TryGetValue(key, out m)) return m;
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo candidate in t.GetMethods(flags))
                    if (candidate.Name == message && candidate.GetParameters().Length <= 1) { m = candidate; break; }
            messages[key] = m;
            return m;
        }

        internal static void Call(Component c, MethodInfo m)
        {
            try
            {
                // A message with one parameter, such as OnAnimatorIK, always gets 0 here and is
                // sent once a frame; Unity passes the index of each layer that has an IK pass.
                object result = m.Invoke(c, m.GetParameters().Length == 0 ? null : new object[] { 0 });
                if (result is IEnumerator) StartCoroutine((MonoBehaviour)c, (IEnumerator)result);
            }
            catch (TargetInvocationException e)
            {
                Exceptions.Add(e.InnerException);
                Debug.LogError(e.InnerException);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine(owner, routine);
            if (Advance(c)) coroutines.Add(c);
            return c;
        }

        private static bool Advance(Coroutine c)
        {
            try
            {
                if (!c.routine.MoveNext()) return false;
            }
            catch (Exception e)
            {
                Exceptions.Add(e);
                Debug.LogError(e);
                return false;
            }
            WaitForSeconds w = c.routine.Current as WaitForSeconds;
            // Any yield other than WaitForSeconds resumes on the next frame here, including a
            // Coroutine returned by StartCoroutine; in Unity, yielding a Coroutine waits until
            // that coroutine finishes.
            c.resumeFrame = frameCount + 1;
            c.resumeTime = w == null ? 0 : time + w.seconds;
            return true;
        }

        private static void RunCoroutines()
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                // A coroutine ends here as soon as its owner is disabled or inactive; in Unity,
                // disabling the script alone does not stop its coroutines, and only deactivating
                // or destroying the object does.
                if (!c.owner.isActiveAndEnabled) { coroutines.Remove(c); continue; }
                if (frameCount < c.resumeFrame || time + 1e-9 < c.resumeTime) continue;
                if (!Advance(c)) coroutines.Remove(c);
            }
        }

        internal static void Destroy(Object o)
        {
            if (Object.IsNull(o)) return;
            if (inFrame) toDestroy.Add(o);
            else DestroyNow(o);
        }

        private static void DestroyNow(Object o)
        {
            if (Object.IsNull(o)) return;
            GameObject go = o as GameObject;
            if (go == null)
            {
                DestroyComponent((Component)o);
                return;
            }
            foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
            foreach (Component c in go.components.ToArray()) DestroyComponent(c);
            go.destroyed = true;
            if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            objects.Remove(go);
        }

        private static void DestroyComponent(Component c)
        {
            if (c.awakened && c is MonoBehaviour) Send(c, "OnDestroy");
            c.destroyed = true;
            if (c is MonoBehaviour) behaviours.Remove((MonoBehaviour)c);
            if (!(c is Transform)) c.gameObject.components.Remove(c);
        }

        /// <summary>A copy of a game object with its children and components; references inside the copied tree point into the copy.</summary>
        internal static Object Instantiate(Object original)
        {
            Component component = original as Component;
            GameObject source = component != null ? component.gameObject : (GameObject)original;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            loading++;
            GameObject copy = Clone(source, map);
            copy.name = source.name + "(Clone)";
            copy.transform.position = source.transform.position;
            copy.transform.rotation = source.transform.rotation;
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
            loading--;
            if (copy.activeInHierarchy) Activated(copy);
            return component != null ? map[component] : copy;
        }

        private static GameObject Clone(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name);
            copy.tag = source.tag;
            copy.activeSelf_ = source.activeSelf_;
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.Attach(n);
                ComponentAdded(n);
                map[c] = n;
            }
            foreach (Transform child in source.transform.children)
                Clone(child.gameObject, map).transform.SetParent(copy.transform, false);
            return copy;
        }

        private static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(flags))
                {
                    // Every instance field is copied here, private and non-serialized ones
                    // included, and a list or array field is shared between original and copy;
                    // Unity's Instantiate copies only serialized fields and gives the copy its own
                    // lists and arrays.
                    object value = f.GetValue(from);
                    Object mapped;
                    if (value is Object && map.TryGetValue((Object)value, out mapped)) value = mapped;
                    f.SetValue(to, value);
                }
        }

        internal static void RequestLoad(int index)
        {
            if (inFrame) pendingScene = index;
            else LoadNow(index);
        }

        private static void LoadNow(int index)
        {
            foreach (GameObject go in Live())
                if (!go.persistent && go.transform.parent == null) DestroyNow(go);
            coroutines.RemoveAll(c => !c.owner.isActiveAndEnabled);
            SceneManager.active = index;
            loading++;
            try { SceneManager.Builder(index)(); }
            finally { loading--; }
            AwakeAll();
        }

        /// <summary>Host-only: builds a prefab outside any scene; its scripts wake only in its copies.</summary>
        internal static GameObject BuildAsset(string name, Action<GameObject> build)
        {
            assetMode++;
            try
            {
                GameObject go = new GameObject(name);
                build(go);
                return go;
            }
            finally { assetMode--; }
        }
    }

    public static class Time
    {
        public static float fixedDeltaTime = 0.02f;

        public static float time { get { return Engine.inFixedUpdate ? fixedTime : (float)Engine.time; } }

        public static float fixedTime { get { return (float)(Engine.fixedSteps * (double)fixedDeltaTime); } }

        public static float deltaTime { get { return Engine.inFixedUpdate ? fixedDeltaTime : Engine.FrameTime; } }

        /// <summary>
        /// This is no smoothed value here, just deltaTime; Unity averages it over recent frames.
        /// </summary>
        public static float smoothDeltaTime { get { return deltaTime; } }

        public static int frameCount { get { return (int)Engine.frameCount; } }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal long resumeFrame;
        internal double resumeTime;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        private static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        internal static int active = -1;

        /// <summary>Host-only: adds a scene to the build list and returns its index. The builder creates the scene's objects; they all exist before any Awake.</summary>
        public static int Register(string name, Action build)
        {
            scenes.Add(new KeyValuePair<string, Action>(name, build));
            return scenes.Count - 1;
        }

        internal static Action Builder(int index) { return scenes[index].Value; }

        /// <summary>Unloads the active scene and loads that one, at the end of the frame when called from a script.</summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            if (sceneBuildIndex < 0 || sceneBuildIndex >= scenes.Count)
            {
                Debug.LogError("Scene with build index " + sceneBuildIndex + " couldn't be loaded");
                return;
            }
            Engine.RequestLoad(sceneBuildIndex);
        }

        public static Scene GetActiveScene()
        {
            Scene s = new Scene();
            s.buildIndex = active;
            s.name = active < 0 ? string.Empty : scenes[active].Key;
            return s;
        }
    }
}
