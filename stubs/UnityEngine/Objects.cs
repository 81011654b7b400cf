// Stand-in for the Unity engine: the object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform, script attributes, Debug). Written for this project from the callers
// in src/; the player loop that drives these objects is in PlayerLoop.cs.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    // Engine bookkeeping fields that Instantiate must not copy.
    [AttributeUsage(AttributeTargets.Field)]
    internal sealed class NoCloneAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }

    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

    public class Object
    {
        [NoClone] internal bool destroyed;
        [NoClone] internal bool destroyPending;
        [NoClone] string objName = "";

        public virtual string name { get { return objName; } set { objName = value ?? ""; } }

        internal static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

        internal Object ShallowClone() { return (Object)MemberwiseClone(); }

        public static implicit operator bool(Object o) { return Alive(o); }
        public static bool operator ==(Object a, Object b)
        {
            bool an = !Alive(a), bn = !Alive(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o == null ? !Alive(this) : ReferenceEquals(this, o); }
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public static Object Instantiate(Object original) { return Engine.Instantiate(original, false, Vector3.zero, Quaternion.identity); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Engine.Instantiate(original, true, position, rotation);
        }
        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Instantiate((Object)original, position, rotation);
        }

        public static void Destroy(Object obj) { Engine.Destroy(obj); }
        public static void DontDestroyOnLoad(Object target) { Engine.DontDestroyOnLoad(target); }
    }

    public sealed class GameObject : Object
    {
        [NoClone] internal List<Component> components = new List<Component>();
        [NoClone] internal bool activeSelfField = true;
        [NoClone] internal bool isPrefab;
        [NoClone] internal bool dontDestroy;
        [NoClone] Transform tr;

        public string tag = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, typeof(Transform), true) { }
        internal GameObject(string name, Type transformType, bool engineMade)
        {
            this.name = name;
            tr = (Transform)Activator.CreateInstance(transformType, true);
            tr.go = this;
            components.Add(tr);
            Engine.Register(this);
        }

        public Transform transform { get { return tr; } }
        public GameObject gameObject { get { return this; } }

        public bool activeSelf { get { return activeSelfField; } }
        public bool activeInHierarchy
        {
            get { return activeSelfField && (tr.parentT == null || tr.parentT.go.activeInHierarchy); }
        }
        // Unity's old name for activeInHierarchy/SetActive
        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
        public void SetActive(bool value)
        {
            if (activeSelfField == value) return;
            activeSelfField = value;
            Engine.RefreshHierarchy(this);
        }
        public bool CompareTag(string t) { return tag == t; }

        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (type == tr.GetType()) return tr;
                if (type == typeof(RectTransform) && tr.GetType() == typeof(Transform)) { ReplaceTransform(); return tr; }
                return null;
            }
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(rc.m_Type0) == null) AddComponent(rc.m_Type0);
            Component c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            Engine.ComponentAdded(c);
            return c;
        }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        void ReplaceTransform()
        {
            Transform old = tr;
            RectTransform rt = new RectTransform();
            rt.go = this;
            rt.localPosition = old.localPosition; rt.localRotation = old.localRotation; rt.localScale = old.localScale;
            rt.parentT = old.parentT;
            if (rt.parentT != null) rt.parentT.children[rt.parentT.children.IndexOf(old)] = rt;
            rt.children = old.children;
            foreach (Transform c in rt.children) c.parentT = rt;
            components[components.IndexOf(old)] = rt;
            tr = rt;
            old.destroyed = true;
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (!c.destroyed && type.IsAssignableFrom(c.GetType())) return c;
            return null;
        }
        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public T[] GetComponents<T>()
        {
            List<T> r = new List<T>();
            foreach (Component c in components) if (!c.destroyed && c is T) r.Add((T)(object)c);
            return r.ToArray();
        }
        // this object first, then its active children depth first
        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy) return default(T);
            Component c = GetComponent(typeof(T));
            if (c != null) return (T)(object)c;
            foreach (Transform child in tr.children.ToArray())
            {
                T r = child.go.GetComponentInChildren<T>();
                if (r != null) return r;
            }
            return default(T);
        }

        public void SendMessage(string methodName) { Engine.SendMessage(this, methodName, null, false, SendMessageOptions.RequireReceiver, false); }
        public void SendMessage(string methodName, object value) { Engine.SendMessage(this, methodName, value, true, SendMessageOptions.RequireReceiver, false); }
        public void BroadcastMessage(string methodName, object parameter) { Engine.SendMessage(this, methodName, parameter, true, SendMessageOptions.RequireReceiver, true); }

        public static GameObject Find(string name) { return Engine.FindActive(name); }
        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject g in Engine.SceneObjects()) if (g.tag == tag && g.activeInHierarchy) return g;
            return null;
        }
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> r = new List<GameObject>();
            foreach (GameObject g in Engine.SceneObjects()) if (g.tag == tag && g.activeInHierarchy) r.Add(g);
            return r.ToArray();
        }
    }

    public class Component : Object
    {
        [NoClone] internal GameObject go;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }
        public override string name { get { return go.name; } set { go.name = value; } }
        public bool CompareTag(string t) { return go.tag == t; }

        public Component GetComponent(Type type) { return go.GetComponent(type); }
        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public T[] GetComponents<T>() { return go.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }

        public void SendMessage(string methodName) { go.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }
    }

    public class Behaviour : Component
    {
        bool enabledField = true;
        [NoClone] internal bool awoken;
        [NoClone] internal bool started;
        [NoClone] internal bool enabledState; // OnEnable called and no OnDisable since

        public bool enabled
        {
            get { return enabledField; }
            set { if (enabledField == value) return; enabledField = value; Engine.RefreshBehaviour(this); }
        }
        public bool isActiveAndEnabled { get { return enabledField && go.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }

        public static void print(object message) { Debug.Log(message); }
    }

    public class Transform : Component, IEnumerable
    {
        [NoClone] internal Transform parentT;
        [NoClone] internal List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        Quaternion localRot = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Quaternion localRotation { get { return localRot; } set { localRot = Quaternion.Normalized(value); } }

        public Transform parent
        {
            get { return parentT; }
            set { SetParent(value, true); }
        }
        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, null) || p.destroyed) p = null;
            if (p == parentT) return;
            for (Transform a = p; a != null; a = a.parentT) if (a == this) return;
            Vector3 pos = position; Quaternion rot = rotation; Vector3 scale = lossyScale;
            if (parentT != null) parentT.children.Remove(this);
            parentT = p;
            if (p != null) p.children.Add(this);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
            Engine.RefreshHierarchy(go);
        }
        static float Div(float a, float b) { return b == 0f ? a : a / b; }

        public Transform root { get { Transform t = this; while (t.parentT != null) t = t.parentT; return t; } }
        public bool IsChildOf(Transform p)
        {
            for (Transform t = this; t != null; t = t.parentT) if (t == p) return true;
            return false;
        }
        public Transform Find(string n)
        {
            Transform cur = this;
            foreach (string part in n.Split('/'))
            {
                Transform next = null;
                foreach (Transform c in cur.children) if (!c.destroyed && c.go.name == part) { next = c; break; }
                if (next == null) return null;
                cur = next;
            }
            return cur;
        }
        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

        public Vector3 lossyScale
        {
            get { return parentT == null ? localScale : Vector3.Scale(parentT.lossyScale, localScale); }
        }
        public Vector3 position
        {
            get { return parentT == null ? localPosition : parentT.TransformPoint(localPosition); }
            set { localPosition = parentT == null ? value : parentT.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return parentT == null ? localRot : parentT.rotation * localRot; }
            set { localRot = Quaternion.Normalized(parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value); }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
        public Vector3 up { get { return rotation * Vector3.up; } }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 v = localPosition + localRot * Vector3.Scale(localScale, p);
            return parentT == null ? v : parentT.TransformPoint(v);
        }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 v = parentT == null ? p : parentT.InverseTransformPoint(p);
            v = Quaternion.Inverse(localRot) * (v - localPosition);
            return new Vector3(Div(v.x, localScale.x), Div(v.y, localScale.y), Div(v.z, localScale.z));
        }
        public Vector3 TransformDirection(Vector3 d) { return rotation * d; }
        public void Rotate(float x, float y, float z) { localRot = Quaternion.Normalized(localRot * Quaternion.Euler(x, y, z)); }
    }

    public static class Debug
    {
        /// <summary>
        /// Writes to standard output with no stack trace or context, whereas Unity sends the
        /// message to its console and log file.
        /// </summary>
        public static void Log(object message) { Console.Out.WriteLine(Str(message)); }
        public static void LogWarning(object message) { Console.Out.WriteLine("Warning: " + Str(message)); }
        public static void LogError(object message) { Console.Out.WriteLine("Error: " + Str(message)); }
        /// <summary>
        /// Prints only the exception type, message and first stack frame on one line, whereas Unity
        /// logs the full stack trace.
        /// </summary>
        public static void LogException(Exception e)
        {
            string at = (e.StackTrace ?? "").Split('\n')[0].Trim();
            Console.Out.WriteLine("Error: " + e.GetType().FullName + ": " + e.Message + (at.Length > 0 ? " (" + at + ")" : ""));
        }
        static string Str(object m) { return m == null ? "Null" : m.ToString(); }
    }
}
