// Stand-in for the Unity engine (not the real engine): the object model. Object, GameObject,
// Component, Transform, RectTransform, Behaviour and MonoBehaviour, plus the serialization
// attributes and the (empty) SceneManagement namespace. The frame loop, the scheduler and the
// list of scene objects live in Host.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>Marks a non-public field as serialized: Instantiate copies it to the clone.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    /// <summary>Hides a field in the editor. Has no effect here.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    /// <summary>
    /// Base of everything the engine owns. A destroyed object compares equal to null and converts
    /// to false ("fake null"), as in Unity.
    /// </summary>
    public class Object
    {
        string m_Name = "";
        internal bool m_Destroyed;

        public virtual string name
        {
            get { return m_Name; }
            set { m_Name = value ?? ""; }
        }

        internal static bool IsAlive(Object o)
        {
            return !ReferenceEquals(o, null) && !o.m_Destroyed;
        }

        public static implicit operator bool(Object o)
        {
            return IsAlive(o);
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aAlive = IsAlive(a);
            bool bAlive = IsAlive(b);
            if (!aAlive || !bAlive)
                return aAlive == bAlive;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            if (other == null)
                return !IsAlive(this);
            Object o = other as Object;
            return !ReferenceEquals(o, null) && this == o;
        }

        public override int GetHashCode()
        {
            return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        /// <summary>
        /// Clones a GameObject with its whole hierarchy (or the GameObject of a Component, returning
        /// the matching component of the clone). The clone is a root object named
        /// original.name + "(Clone)"; Awake runs on its components at once if it is active.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            return Cloner.Instantiate(original, null, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Cloner.Instantiate(original, position, rotation);
        }

        /// <summary>
        /// Destroys the object at the end of the current frame (or at the end of the next frame
        /// when called between frames). With a delay, the object is destroyed at the end of the
        /// first frame that is at least that many seconds of game time later.
        /// </summary>
        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        public static void Destroy(Object obj, float t)
        {
            if (!IsAlive(obj))
                return;
            if (t > 0f)
                EngineHost.ScheduleDestroy(obj, t);
            else
                EngineHost.QueueDestroy(obj);
        }
    }

    /// <summary>An object in the scene: a name, a tag, an active flag, a Transform and components.</summary>
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_ActiveSelf = true;
        internal bool m_IsPrefabRoot;
        string m_Tag = "Untagged";

        /// <summary>Creates an active root object (in the scene) with a plain Transform.</summary>
        public GameObject(string name) : this(name, false) { }

        internal GameObject(string name, bool prefabRoot)
        {
            this.name = name;
            m_IsPrefabRoot = prefabRoot;
            Transform t = new Transform();
            t.m_GameObject = this;
            m_Components.Add(t);
            EngineHost.AddRoot(this);
        }

        public Transform transform
        {
            get { return (Transform)m_Components[0]; }
        }

        public string tag
        {
            get { return m_Tag; }
            set { m_Tag = value ?? "Untagged"; }
        }

        public bool activeSelf
        {
            get { return m_ActiveSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = transform; t != null; t = t.m_Parent)
                    if (!t.m_GameObject.m_ActiveSelf)
                        return false;
                return true;
            }
        }

        /// <summary>True when the object belongs to the running scene (not to a prefab made by the host).</summary>
        internal bool InScene
        {
            get { return !m_Destroyed && !transform.root.m_GameObject.m_IsPrefabRoot; }
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value)
                return;
            bool wasActive = activeInHierarchy;
            m_ActiveSelf = value;
            if (wasActive && !activeInHierarchy)
                EngineHost.StopCoroutinesIn(this);
            else
                EngineHost.AwakeHierarchy(this);
        }

        public bool CompareTag(string tag)
        {
            return m_Tag == tag;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in m_Components)
                if (c is T found && !c.m_Destroyed)
                    return found;
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in m_Components)
                if (c is T found && !c.m_Destroyed)
                    list.Add(found);
            return list.ToArray();
        }

        /// <summary>
        /// Adds a component. Awake runs at once when the object is active and in the scene.
        /// Adding a RectTransform replaces the plain Transform, keeping parent, children, sibling
        /// place and local position, rotation and scale.
        /// </summary>
        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            if (componentType == typeof(RectTransform))
                return ReplaceTransformWithRect();
            if (!typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract
                || typeof(Transform).IsAssignableFrom(componentType))
                throw new ArgumentException("Cannot add a component of type " + componentType);
            Component c = (Component)Activator.CreateInstance(componentType, true);
            AttachComponent(c);
            if (c is MonoBehaviour mb)
                EngineHost.AwakeIfReady(mb);
            return c;
        }

        internal void AttachComponent(Component c)
        {
            c.m_GameObject = this;
            m_Components.Add(c);
            if (c is MonoBehaviour mb)
                EngineHost.RegisterBehaviour(mb);
        }

        RectTransform ReplaceTransformWithRect()
        {
            Transform old = transform;
            if (old is RectTransform existing)
                return existing;
            RectTransform rt = new RectTransform();
            rt.m_GameObject = this;
            rt.CopyLocalValuesFrom(old);
            rt.m_Parent = old.m_Parent;
            if (old.m_Parent != null)
                old.m_Parent.m_Children[old.m_Parent.m_Children.IndexOf(old)] = rt;
            rt.m_Children.AddRange(old.m_Children);
            foreach (Transform child in rt.m_Children)
                child.m_Parent = rt;
            old.m_Children.Clear();
            old.m_Parent = null;
            old.m_Destroyed = true;
            m_Components[0] = rt;
            return rt;
        }

        /// <summary>Calls the named method (no parameters, any access) on every MonoBehaviour of this object.</summary>
        public void SendMessage(string methodName)
        {
            bool received = false;
            foreach (Component c in m_Components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || c.m_Destroyed)
                    continue;
                MethodInfo m = EngineHost.FindMethod(mb.GetType(), methodName);
                if (m == null)
                    continue;
                received = true;
                m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, null, null);
            }
            if (!received)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        /// <summary>
        /// A path with '/' starts at a root object named by the first part and walks down children
        /// by name (a trailing '/' is allowed); a plain name finds any object with that name. Only
        /// active objects in the scene are returned.
        /// </summary>
        public static GameObject Find(string name)
        {
            if (name == null)
                return null;
            if (name.IndexOf('/') < 0)
            {
                foreach (GameObject go in EngineHost.ActiveSceneObjects())
                    if (go.name == name)
                        return go;
                return null;
            }
            string path = name.Trim('/');
            int slash = path.IndexOf('/');
            string rootName = slash < 0 ? path : path.Substring(0, slash);
            string rest = slash < 0 ? "" : path.Substring(slash + 1);
            foreach (GameObject root in EngineHost.SceneRoots)
            {
                if (root.name != rootName)
                    continue;
                Transform found = rest.Length == 0 ? root.transform : root.transform.Find(rest);
                if (found != null && found.m_GameObject.activeInHierarchy)
                    return found.m_GameObject;
            }
            return null;
        }

        /// <summary>The first active object in the scene with the tag, or null.</summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject go in EngineHost.ActiveSceneObjects())
                if (go.m_Tag == tag)
                    return go;
            return null;
        }

        /// <summary>All active objects in the scene with the tag, in hierarchy order.</summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject go in EngineHost.ActiveSceneObjects())
                if (go.m_Tag == tag)
                    list.Add(go);
            return list.ToArray();
        }
    }

    /// <summary>Something attached to a GameObject.</summary>
    public class Component : Object
    {
        internal GameObject m_GameObject;

        public GameObject gameObject
        {
            get { return m_GameObject; }
        }

        public Transform transform
        {
            get { return m_GameObject.transform; }
        }

        /// <summary>The name of the GameObject.</summary>
        public override string name
        {
            get { return m_GameObject.name; }
            set { m_GameObject.name = value; }
        }

        public bool CompareTag(string tag)
        {
            return m_GameObject.CompareTag(tag);
        }

        public T GetComponent<T>()
        {
            return m_GameObject.GetComponent<T>();
        }
    }

    /// <summary>Position, rotation and scale, relative to the parent, and the ordered list of children.</summary>
    public class Transform : Component
    {
        internal Transform m_Parent;
        internal readonly List<Transform> m_Children = new List<Transform>();

        public Vector3 localPosition = Vector3.zero;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        internal Transform() { }

        public Transform parent
        {
            get { return m_Parent; }
        }

        internal Transform root
        {
            get
            {
                Transform t = this;
                while (t.m_Parent != null)
                    t = t.m_Parent;
                return t;
            }
        }

        public int childCount
        {
            get { return m_Children.Count; }
        }

        public Transform GetChild(int index)
        {
            return m_Children[index];
        }

        /// <summary>Rotation in world space.</summary>
        public Quaternion rotation
        {
            get { return m_Parent == null ? localRotation : Quaternion.Multiply(m_Parent.rotation, localRotation); }
            set { localRotation = m_Parent == null ? value : Quaternion.Multiply(Quaternion.Inverse(m_Parent.rotation), value); }
        }

        Vector3 WorldPosition
        {
            get
            {
                if (m_Parent == null)
                    return localPosition;
                return Vector3.Add(m_Parent.WorldPosition, Quaternion.Rotate(m_Parent.rotation, Vector3.Scale(m_Parent.WorldScale, localPosition)));
            }
        }

        Vector3 WorldScale
        {
            get { return m_Parent == null ? localScale : Vector3.Scale(m_Parent.WorldScale, localScale); }
        }

        /// <summary>Same as SetParent(parent, true): world position, rotation and scale are kept.</summary>
        public void SetParent(Transform parent)
        {
            SetParent(parent, true);
        }

        /// <summary>
        /// Moves this object under the parent (or to the scene roots when null), as its last child.
        /// With worldPositionStays the local values are changed so the world values stay the same;
        /// without it the local values are kept.
        /// </summary>
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (ReferenceEquals(parent, m_Parent) && (parent != null || !m_GameObject.m_IsPrefabRoot))
                return;
            for (Transform t = parent; t != null; t = t.m_Parent)
                if (ReferenceEquals(t, this))
                    throw new InvalidOperationException("Cannot make an object a child of itself.");
            Vector3 worldPos = WorldPosition;
            Quaternion worldRot = rotation;
            Vector3 worldScale = WorldScale;
            bool wasActive = m_GameObject.activeInHierarchy;

            if (m_Parent != null)
                m_Parent.m_Children.Remove(this);
            else
                EngineHost.RemoveRoot(m_GameObject);
            m_Parent = parent;
            if (parent != null)
            {
                parent.m_Children.Add(this);
            }
            else
            {
                m_GameObject.m_IsPrefabRoot = false;
                EngineHost.AddRoot(m_GameObject);
            }

            if (worldPositionStays)
            {
                Quaternion parentRot = parent == null ? Quaternion.identity : parent.rotation;
                Vector3 parentScale = parent == null ? Vector3.one : parent.WorldScale;
                Vector3 parentPos = parent == null ? Vector3.zero : parent.WorldPosition;
                localRotation = Quaternion.Multiply(Quaternion.Inverse(parentRot), worldRot);
                localScale = Vector3.Divide(worldScale, parentScale);
                localPosition = Vector3.Divide(Quaternion.Rotate(Quaternion.Inverse(parentRot), Vector3.Subtract(worldPos, parentPos)), parentScale);
            }

            if (wasActive && !m_GameObject.activeInHierarchy)
                EngineHost.StopCoroutinesIn(m_GameObject);
            EngineHost.AwakeHierarchy(m_GameObject);
        }

        /// <summary>Finds a descendant by a path of child names ("a/b/c"); inactive children are included.</summary>
        public Transform Find(string path)
        {
            Transform current = this;
            foreach (string part in path.Split('/'))
            {
                if (part.Length == 0)
                    continue;
                Transform next = null;
                foreach (Transform child in current.m_Children)
                {
                    if (child.m_GameObject.name == part)
                    {
                        next = child;
                        break;
                    }
                }
                if (next == null)
                    return null;
                current = next;
            }
            return current;
        }

        public void SetAsFirstSibling()
        {
            if (m_Parent == null)
            {
                EngineHost.MoveRoot(m_GameObject, true);
                return;
            }
            m_Parent.m_Children.Remove(this);
            m_Parent.m_Children.Insert(0, this);
        }

        public void SetAsLastSibling()
        {
            if (m_Parent == null)
            {
                EngineHost.MoveRoot(m_GameObject, false);
                return;
            }
            m_Parent.m_Children.Remove(this);
            m_Parent.m_Children.Add(this);
        }

        internal virtual void CopyLocalValuesFrom(Transform other)
        {
            localPosition = other.localPosition;
            localRotation = other.localRotation;
            localScale = other.localScale;
        }
    }

    /// <summary>
    /// A Transform for UI objects. anchoredPosition is read from and written to the x and y of
    /// localPosition (as if anchors and pivot sat at the parent's centre).
    /// </summary>
    public sealed class RectTransform : Transform
    {
        public Vector2 sizeDelta = Vector2.zero;

        internal RectTransform() { }

        public Vector2 anchoredPosition
        {
            get { return new Vector2(localPosition.x, localPosition.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        internal override void CopyLocalValuesFrom(Transform other)
        {
            base.CopyLocalValuesFrom(other);
            if (other is RectTransform rt)
                sizeDelta = rt.sizeDelta;
        }
    }

    /// <summary>A component that can be switched on and off.</summary>
    public class Behaviour : Component
    {
        internal bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }
    }

    /// <summary>
    /// Base of the game's scripts. Awake, Start and Update are found by name (any access) and
    /// called by the engine: Awake when the component is added to (or instantiated with) an active
    /// object in the scene, Start once before its first Update, Update every frame while enabled
    /// and active.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool m_Awoken;
        internal bool m_Started;

        /// <summary>Calls the named method (no parameters, any access) after the delay in seconds
        /// of game time; a delay of 0 means during the next frame.</summary>
        public void Invoke(string methodName, float time)
        {
            EngineHost.ScheduleInvoke(this, methodName, time);
        }

        public void CancelInvoke()
        {
            EngineHost.CancelInvokes(this, null);
        }

        public void CancelInvoke(string methodName)
        {
            EngineHost.CancelInvokes(this, methodName);
        }

        /// <summary>
        /// Runs the first step at once, then one step per frame. Yield null (next frame),
        /// WaitForSeconds, the value of UnityWebRequest.SendWebRequest(), a Coroutine or a nested
        /// IEnumerator.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return EngineHost.StartCoroutine(this, routine);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>Present so that scripts' "using UnityEngine.SceneManagement;" compiles. No scene loading here.</summary>
    public static class SceneManager { }
}
