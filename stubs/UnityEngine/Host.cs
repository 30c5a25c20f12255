// Stand-in for the Unity engine (not the real engine): EngineHost, the host program's entry point
// (the part the real engine provides itself: the scene, the frame loop, timers and coroutines),
// and the copying done by Object.Instantiate.
//
// How a host uses it:
//   EngineHost.Reset();                                   // empty scene, time 0, default settings
//   EngineHost.LogToConsole = false;                      // keep Debug.Log quiet
//   EngineHost.ResourcesPath = "...";                     // where Resources.Load looks
//   EngineHost.PersistentDataPath = "...";                // Application.persistentDataPath
//   EngineHost.ScreenWidth = 1080; EngineHost.ScreenHeight = 1920;
//   GameObject canvas = EngineHost.CreateObject("Canvas", null);          // scene object with a RectTransform
//   GameObject gen = EngineHost.CreateObject("Gen", canvas.transform);
//   GameObject prefab = EngineHost.CreatePrefab("bossUI");                 // outside the scene
//   GameObject part = EngineHost.CreateObject("back", prefab.transform);  // part of the prefab
//   part.AddComponent<Text>();                              // no Awake on prefab parts
//   AnimationClip clip = new AnimationClip { name = "UIOutAnim", length = 0.5f };
//   clip.AddEvent(new AnimationEvent { functionName = "DestroyThis", time = 0.5f });
//   prefab.AddComponent<Animation>().AddClip(clip, "UIOutAnim");
//   EngineHost.Frame(0.1f);                                 // run one frame
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.Events;

namespace UnityEngine
{
    /// <summary>
    /// The host's entry point: builds the scene, runs frames, holds the settings. One frame
    /// (Frame) runs, in order: advance Time; Start on behaviours that have not started; Update on
    /// enabled behaviours of active objects; due Invokes, animation events and delayed Destroys;
    /// coroutines; then the Destroys asked for so far.
    /// </summary>
    public static class EngineHost
    {
        const int DefaultScreenWidth = 720;
        const int DefaultScreenHeight = 1280;
        const double TimeEpsilon = 1e-6;

        enum Kind { Invoke, AnimationEvent, Destroy }

        sealed class Scheduled
        {
            public Kind Kind;
            public Object Owner;
            public string Method;
            public double Due;
            public int Frame;
            public long Seq;
            public bool Cancelled;
        }

        static readonly List<GameObject> s_SceneRoots = new List<GameObject>();
        static readonly List<GameObject> s_PrefabRoots = new List<GameObject>();
        static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        static readonly List<Scheduled> s_Scheduled = new List<Scheduled>();
        static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        static readonly List<Object> s_PendingDestroy = new List<Object>();
        static readonly Dictionary<(Type, string), MethodInfo> s_Methods = new Dictionary<(Type, string), MethodInfo>();
        static long s_Seq;
        static string s_PersistentDataPath;
        static string s_ResourcesPath;

        internal static double s_Time;
        internal static float s_DeltaTime;

        /// <summary>Screen.width; 720 by default.</summary>
        public static int ScreenWidth { get; set; } = DefaultScreenWidth;

        /// <summary>Screen.height; 1280 by default.</summary>
        public static int ScreenHeight { get; set; } = DefaultScreenHeight;

        /// <summary>When false, Debug.Log/LogWarning/LogError write nothing. True by default.</summary>
        public static bool LogToConsole { get; set; } = true;

        /// <summary>
        /// Application.persistentDataPath. By default the environment variable GAME_DATA_DIR if
        /// set, else the folder "SaveData" in the current directory. Setting null restores the default.
        /// </summary>
        public static string PersistentDataPath
        {
            get
            {
                if (s_PersistentDataPath != null)
                    return s_PersistentDataPath;
                string env = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                return string.IsNullOrEmpty(env) ? Path.Combine(Directory.GetCurrentDirectory(), "SaveData") : env;
            }
            set { s_PersistentDataPath = value; }
        }

        /// <summary>
        /// The folder Resources.Load reads; by default "Resources" beside the running program.
        /// Setting null restores the default.
        /// </summary>
        public static string ResourcesPath
        {
            get { return s_ResourcesPath ?? Path.Combine(AppContext.BaseDirectory, "Resources"); }
            set
            {
                s_ResourcesPath = value;
                Resources.ClearCache();
            }
        }

        /// <summary>The number of frames run since the start (or the last Reset).</summary>
        public static int FrameCount { get; private set; }

        /// <summary>
        /// Exceptions thrown by scripts while the engine called them (Awake, Start, Update,
        /// Invoke, coroutines, animation events). As in Unity, each is logged with Debug.LogError
        /// and the frame goes on.
        /// </summary>
        public static List<Exception> ScriptErrors { get; } = new List<Exception>();

        /// <summary>The scene's root objects, in order (a copy).</summary>
        public static IReadOnlyList<GameObject> Roots
        {
            get { return s_SceneRoots.ToArray(); }
        }

        /// <summary>
        /// Creates an active object with the name, under parent (or as a scene root when parent is
        /// null), with a RectTransform unless rectTransform is false. Under a prefab it becomes a
        /// part of that prefab.
        /// </summary>
        public static GameObject CreateObject(string name, Transform parent, bool rectTransform = true)
        {
            GameObject go = new GameObject(name);
            if (rectTransform)
                go.AddComponent<RectTransform>();
            if (parent != null)
                go.transform.SetParent(parent, false);
            return go;
        }

        /// <summary>
        /// Creates the root of a prefab: an object outside the scene (not found by Find, no
        /// Awake, Start or Update) to be copied with Object.Instantiate. Build its parts with
        /// CreateObject(name, prefab.transform) before adding scripts to them.
        /// </summary>
        public static GameObject CreatePrefab(string name, bool rectTransform = true)
        {
            GameObject go = new GameObject(name, true);
            if (rectTransform)
                go.AddComponent<RectTransform>();
            return go;
        }

        /// <summary>Runs one frame of deltaTime seconds.</summary>
        public static void Frame(float deltaTime)
        {
            FrameCount++;
            s_DeltaTime = deltaTime;
            s_Time += deltaTime;

            // Start, also for behaviours that a Start call creates.
            for (int pass = 0; pass < 100; pass++)
            {
                bool any = false;
                foreach (MonoBehaviour mb in s_Behaviours.ToArray())
                {
                    if (mb.m_Started || !mb.m_Awoken || !IsRunning(mb))
                        continue;
                    mb.m_Started = true;
                    any = true;
                    CallStart(mb);
                }
                if (!any)
                    break;
            }

            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
            {
                if (mb.m_Started && IsRunning(mb))
                    CallMagic(mb, "Update");
            }

            RunScheduled();
            RunCoroutines();
            ApplyPendingDestroys();
        }

        /// <summary>
        /// Destroys every object (scene and prefabs) at once, drops all invokes, coroutines,
        /// animation events and pending destroys, sets time and frame count to 0, re-seeds Random
        /// and puts the settings (screen size, paths, LogToConsole) back to their defaults.
        /// </summary>
        public static void Reset()
        {
            List<GameObject> all = new List<GameObject>(s_SceneRoots);
            all.AddRange(s_PrefabRoots);
            foreach (GameObject go in all)
                MarkDestroyed(go);
            s_SceneRoots.Clear();
            s_PrefabRoots.Clear();
            s_Behaviours.Clear();
            s_Scheduled.Clear();
            foreach (Coroutine co in s_Coroutines)
                co.m_Done = true;
            s_Coroutines.Clear();
            s_PendingDestroy.Clear();
            ScriptErrors.Clear();
            s_Time = 0;
            s_DeltaTime = 0f;
            FrameCount = 0;
            ScreenWidth = DefaultScreenWidth;
            ScreenHeight = DefaultScreenHeight;
            LogToConsole = true;
            s_PersistentDataPath = null;
            s_ResourcesPath = null;
            Resources.ClearCache();
            Random.ResetState();
        }

        // ---- scene lists ----

        internal static List<GameObject> SceneRoots
        {
            get { return s_SceneRoots; }
        }

        internal static void AddRoot(GameObject go)
        {
            (go.m_IsPrefabRoot ? s_PrefabRoots : s_SceneRoots).Add(go);
        }

        internal static void RemoveRoot(GameObject go)
        {
            s_SceneRoots.Remove(go);
            s_PrefabRoots.Remove(go);
        }

        internal static void MoveRoot(GameObject go, bool first)
        {
            List<GameObject> list = go.m_IsPrefabRoot ? s_PrefabRoots : s_SceneRoots;
            list.Remove(go);
            if (first)
                list.Insert(0, go);
            else
                list.Add(go);
        }

        /// <summary>Active objects of the scene, depth first in sibling order.</summary>
        internal static IEnumerable<GameObject> ActiveSceneObjects()
        {
            foreach (GameObject root in s_SceneRoots.ToArray())
                foreach (GameObject go in ActiveSubtree(root))
                    yield return go;
        }

        static IEnumerable<GameObject> ActiveSubtree(GameObject go)
        {
            if (!go.m_ActiveSelf || go.m_Destroyed)
                yield break;
            yield return go;
            foreach (Transform child in go.transform.m_Children.ToArray())
                foreach (GameObject found in ActiveSubtree(child.m_GameObject))
                    yield return found;
        }

        internal static IEnumerable<MonoBehaviour> Behaviours()
        {
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
                if (!mb.m_Destroyed)
                    yield return mb;
        }

        internal static void RegisterBehaviour(MonoBehaviour mb)
        {
            s_Behaviours.Add(mb);
        }

        // ---- calling scripts ----

        static bool IsRunning(MonoBehaviour mb)
        {
            return !mb.m_Destroyed && mb.m_Enabled && mb.m_GameObject.InScene && mb.m_GameObject.activeInHierarchy;
        }

        /// <summary>A method with no parameters and the name, of any access, on the type or a base type below MonoBehaviour.</summary>
        internal static MethodInfo FindMethod(Type type, string name)
        {
            MethodInfo found;
            if (s_Methods.TryGetValue((type, name), out found))
                return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                found = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly,
                    null, Type.EmptyTypes, null);
                if (found != null)
                    break;
            }
            s_Methods[(type, name)] = found;
            return found;
        }

        static object CallMagic(MonoBehaviour mb, string name)
        {
            MethodInfo m = FindMethod(mb.GetType(), name);
            if (m == null)
                return null;
            object result = null;
            Guard(() => result = m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, null, null));
            return result;
        }

        static void CallStart(MonoBehaviour mb)
        {
            if (CallMagic(mb, "Start") is IEnumerator routine)
                StartCoroutine(mb, routine);
        }

        static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Report(e);
            }
        }

        static void Report(Exception e)
        {
            ScriptErrors.Add(e);
            Debug.LogError(e.GetType().FullName + ": " + e.Message + " (at " + FirstFrame(e) + ")");
        }

        static string FirstFrame(Exception e)
        {
            string trace = e.StackTrace ?? "";
            int end = trace.IndexOf('\n');
            return (end < 0 ? trace : trace.Substring(0, end)).Trim();
        }

        internal static void AwakeIfReady(MonoBehaviour mb)
        {
            if (mb.m_Awoken || mb.m_Destroyed || !mb.m_GameObject.InScene || !mb.m_GameObject.activeInHierarchy)
                return;
            mb.m_Awoken = true;
            CallMagic(mb, "Awake");
        }

        /// <summary>Calls Awake on the not yet awoken behaviours of an active object in the scene and its active children.</summary>
        internal static void AwakeHierarchy(GameObject go)
        {
            if (!go.InScene || !go.activeInHierarchy)
                return;
            foreach (GameObject part in ActiveSubtree(go))
                foreach (Component c in part.m_Components.ToArray())
                    if (c is MonoBehaviour mb)
                        AwakeIfReady(mb);
        }

        // ---- invokes, animation events, delayed destroys ----

        static void Schedule(Kind kind, Object owner, string method, float delay)
        {
            s_Scheduled.Add(new Scheduled
            {
                Kind = kind,
                Owner = owner,
                Method = method,
                Due = s_Time + delay,
                Frame = FrameCount,
                Seq = s_Seq++,
            });
        }

        internal static void ScheduleInvoke(MonoBehaviour mb, string methodName, float delay)
        {
            Schedule(Kind.Invoke, mb, methodName, delay);
        }

        internal static void ScheduleAnimationEvent(Animation animation, string functionName, float time)
        {
            Schedule(Kind.AnimationEvent, animation, functionName, time);
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            Schedule(Kind.Destroy, obj, null, delay);
        }

        static void Cancel(Predicate<Scheduled> match)
        {
            foreach (Scheduled s in s_Scheduled)
                if (match(s))
                    s.Cancelled = true;
            s_Scheduled.RemoveAll(s => s.Cancelled);
        }

        internal static void CancelInvokes(MonoBehaviour mb, string methodName)
        {
            Cancel(s => s.Kind == Kind.Invoke && ReferenceEquals(s.Owner, mb) && (methodName == null || s.Method == methodName));
        }

        internal static void CancelAnimationEvents(Animation animation)
        {
            Cancel(s => s.Kind == Kind.AnimationEvent && ReferenceEquals(s.Owner, animation));
        }

        static void RunScheduled()
        {
            List<Scheduled> due = s_Scheduled.FindAll(s => s.Frame < FrameCount && s.Due <= s_Time + TimeEpsilon);
            due.Sort((a, b) => a.Due != b.Due ? a.Due.CompareTo(b.Due) : a.Seq.CompareTo(b.Seq));
            foreach (Scheduled s in due)
                s_Scheduled.Remove(s);
            foreach (Scheduled s in due)
            {
                if (s.Cancelled || !Object.IsAlive(s.Owner))
                    continue;
                s.Cancelled = true;
                if (s.Kind == Kind.Invoke)
                    RunInvoke((MonoBehaviour)s.Owner, s.Method);
                else if (s.Kind == Kind.AnimationEvent)
                    RunAnimationEvent((Animation)s.Owner, s.Method);
                else
                    QueueDestroy(s.Owner);
            }
        }

        static void RunInvoke(MonoBehaviour mb, string methodName)
        {
            MethodInfo m = methodName == null ? null : FindMethod(mb.GetType(), methodName);
            if (m == null)
            {
                Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + methodName + " couldn't be called.");
                return;
            }
            Guard(() => m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, null, null));
        }

        static void RunAnimationEvent(Animation animation, string functionName)
        {
            GameObject go = animation.m_GameObject;
            if (!Object.IsAlive(go) || !go.activeInHierarchy)
                return;
            Guard(() => go.SendMessage(functionName));
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
        {
            if (routine == null)
                throw new ArgumentNullException(nameof(routine));
            if (!mb.m_GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + mb.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine(mb, routine);
            s_Coroutines.Add(co);
            Step(co);
            return co;
        }

        // Runs the coroutine until it yields something to wait for, or ends.
        static void Step(Coroutine co)
        {
            while (true)
            {
                IEnumerator top = co.m_Stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Report(e);
                    co.m_Done = true;
                    return;
                }
                if (!more)
                {
                    co.m_Stack.Pop();
                    if (co.m_Stack.Count == 0)
                    {
                        co.m_Done = true;
                        return;
                    }
                    continue;
                }
                object yielded = top.Current;
                if (yielded is IEnumerator nested)
                {
                    co.m_Stack.Push(nested);
                    continue;
                }
                co.m_Waiting = yielded;
                co.m_StepFrame = FrameCount;
                if (yielded is WaitForSeconds wait)
                    co.m_ResumeAt = s_Time + wait.m_Seconds;
                return;
            }
        }

        static bool IsReady(Coroutine co)
        {
            object waiting = co.m_Waiting;
            if (waiting is WaitForSeconds)
                return s_Time + TimeEpsilon >= co.m_ResumeAt;
            if (waiting is AsyncOperation op)
                return op.isDone;
            if (waiting is Coroutine other)
                return other.m_Done;
            return true;
        }

        static void RunCoroutines()
        {
            foreach (Coroutine co in s_Coroutines.ToArray())
            {
                if (co.m_Done)
                    continue;
                if (!Object.IsAlive(co.m_Owner) || !co.m_Owner.m_GameObject.activeInHierarchy)
                {
                    co.m_Done = true;
                    continue;
                }
                if (co.m_StepFrame >= FrameCount || !IsReady(co))
                    continue;
                Step(co);
            }
            s_Coroutines.RemoveAll(c => c.m_Done);
        }

        /// <summary>Stops the coroutines of behaviours on the object and its children (it became inactive).</summary>
        internal static void StopCoroutinesIn(GameObject go)
        {
            foreach (Coroutine co in s_Coroutines)
            {
                for (Transform t = co.m_Owner.m_GameObject.transform; t != null; t = t.m_Parent)
                {
                    if (ReferenceEquals(t.m_GameObject, go))
                    {
                        co.m_Done = true;
                        break;
                    }
                }
            }
        }

        // ---- destroying ----

        internal static void QueueDestroy(Object obj)
        {
            if (!s_PendingDestroy.Contains(obj))
                s_PendingDestroy.Add(obj);
        }

        static void ApplyPendingDestroys()
        {
            Object[] pending = s_PendingDestroy.ToArray();
            s_PendingDestroy.Clear();
            foreach (Object obj in pending)
                DestroyNow(obj);
            s_Behaviours.RemoveAll(mb => mb.m_Destroyed);
            s_Scheduled.RemoveAll(s => s.Owner.m_Destroyed);
            foreach (Coroutine co in s_Coroutines)
                if (co.m_Owner.m_Destroyed)
                    co.m_Done = true;
            s_Coroutines.RemoveAll(c => c.m_Done);
        }

        static void DestroyNow(Object obj)
        {
            if (!Object.IsAlive(obj))
                return;
            if (obj is GameObject go)
            {
                Transform t = go.transform;
                if (t.m_Parent != null)
                    t.m_Parent.m_Children.Remove(t);
                else
                    RemoveRoot(go);
                t.m_Parent = null;
                MarkDestroyed(go);
            }
            else if (obj is Transform)
            {
                Debug.LogError("Destroying the Transform of '" + obj.name + "' is not allowed; destroy the GameObject instead.");
            }
            else if (obj is Component c)
            {
                c.m_GameObject.m_Components.Remove(c);
                c.m_Destroyed = true;
            }
            else
            {
                obj.m_Destroyed = true;
            }
        }

        static void MarkDestroyed(GameObject go)
        {
            go.m_Destroyed = true;
            foreach (Component c in go.m_Components)
                c.m_Destroyed = true;
            foreach (Transform child in go.transform.m_Children)
                MarkDestroyed(child.m_GameObject);
        }
    }

    /// <summary>
    /// The copying done by Object.Instantiate: the hierarchy (names, tags, active flags, local
    /// position/rotation/scale, sizeDelta, children in order), then each component as a new
    /// instance of its type (so field initialisers run) with every public and [SerializeField]
    /// field copied. References to objects inside the copied hierarchy point to their copies;
    /// arrays and List&lt;T&gt; are copied into new ones the same way; a UnityEvent becomes a new
    /// event with the same listeners, where a listener bound to an object of the hierarchy (or a
    /// lambda that captured such objects) is bound to the copy instead.
    /// </summary>
    internal static class Cloner
    {
        internal static T Instantiate<T>(T original, Vector3? position, Quaternion? rotation) where T : Object
        {
            if (!Object.IsAlive(original))
                throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject;
            if (source == null && original is Component component)
                source = component.gameObject;
            if (source == null)
                throw new ArgumentException("Only a GameObject or a Component can be instantiated.");

            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            List<(Component, Component)> pairs = new List<(Component, Component)>();
            GameObject clone = CloneHierarchy(source, null, map, pairs);
            clone.name = source.name + "(Clone)";
            if (position.HasValue)
                clone.transform.localPosition = position.Value;
            if (rotation.HasValue)
                clone.transform.localRotation = rotation.Value;
            foreach ((Component from, Component to) in pairs)
                CopyFields(from, to, map);
            EngineHost.AwakeHierarchy(clone);
            return (T)map[original];
        }

        static GameObject CloneHierarchy(GameObject source, GameObject parent, Dictionary<Object, Object> map,
            List<(Component, Component)> pairs)
        {
            GameObject go = new GameObject(source.name);
            if (source.transform is RectTransform)
                go.AddComponent<RectTransform>();
            go.transform.CopyLocalValuesFrom(source.transform);
            go.tag = source.tag;
            go.m_ActiveSelf = source.m_ActiveSelf;
            if (parent != null)
            {
                EngineHost.RemoveRoot(go);
                go.transform.m_Parent = parent.transform;
                parent.transform.m_Children.Add(go.transform);
            }
            map[source] = go;
            map[source.transform] = go.transform;

            for (int i = 1; i < source.m_Components.Count; i++)
            {
                Component from = source.m_Components[i];
                if (from.m_Destroyed)
                    continue;
                Component to = (Component)Activator.CreateInstance(from.GetType(), true);
                if (from is Behaviour fromBehaviour)
                    ((Behaviour)to).m_Enabled = fromBehaviour.m_Enabled;
                go.AttachComponent(to);
                map[from] = to;
                pairs.Add((from, to));
            }
            foreach (Transform child in source.transform.m_Children)
                CloneHierarchy(child.m_GameObject, go, map, pairs);
            return go;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false))
                        continue;
                    if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false))
                        continue;
                    f.SetValue(to, CopyValue(f.GetValue(from), map));
                }
            }
        }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            if (value == null)
                return null;
            if (value is Object obj)
            {
                Object mapped;
                return map.TryGetValue(obj, out mapped) ? mapped : obj;
            }
            if (value is UnityEventBase evt)
                return evt.CopyWith(call => RemapDelegate(call, map));
            if (value is Array array)
            {
                if (array.Rank != 1)
                    return array.Clone();
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                    copy.SetValue(CopyValue(array.GetValue(i), map), i);
                return copy;
            }
            Type type = value.GetType();
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value)
                    copy.Add(CopyValue(item, map));
                return copy;
            }
            return value;
        }

        static Delegate RemapDelegate(Delegate call, Dictionary<Object, Object> map)
        {
            Delegate[] parts = call.GetInvocationList();
            if (parts.Length > 1)
            {
                Delegate combined = null;
                foreach (Delegate part in parts)
                    combined = Delegate.Combine(combined, RemapDelegate(part, map));
                return combined;
            }
            object target = call.Target;
            if (target is Object obj)
            {
                Object mapped;
                if (map.TryGetValue(obj, out mapped))
                    return Delegate.CreateDelegate(call.GetType(), mapped, call.Method);
                return call;
            }
            if (target == null || !target.GetType().IsDefined(typeof(CompilerGeneratedAttribute), false))
                return call;

            object closure = RemapClosure(target, map);
            return closure == target ? call : Delegate.CreateDelegate(call.GetType(), closure, call.Method);
        }

        // A lambda's captured variables, copied with captured objects of the hierarchy pointing to
        // their copies; the enclosing scopes that the lambda reaches are copied the same way.
        static object RemapClosure(object target, Dictionary<Object, Object> map)
        {
            object closure = null;
            foreach (FieldInfo f in target.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                object value = f.GetValue(target);
                object mapped = value;
                Object captured = value as Object;
                if (captured != null && map.ContainsKey(captured))
                    mapped = map[captured];
                else if (value != null && value.GetType().IsDefined(typeof(CompilerGeneratedAttribute), false))
                    mapped = RemapClosure(value, map);
                if (mapped == value)
                    continue;
                if (closure == null)
                    closure = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, null);
                f.SetValue(closure, mapped);
            }
            return closure ?? target;
        }
    }
}
