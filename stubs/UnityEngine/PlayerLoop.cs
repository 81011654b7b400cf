// Stand-in for the Unity engine: the player loop (scenes, wake-up, Start/Update/LateUpdate/OnGUI,
// coroutines, Instantiate/Destroy, SendMessage), Time, SceneManager, Application, Screen, and the
// EngineHost API through which the host program drives it. Written for this project.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    // ---------------------------------------------------------------- host-facing API
    public static class EngineHost
    {
        public static void Reset() { Engine.Reset(); }
        public static void RegisterScene(string name, int buildIndex, Action build) { Engine.RegisterScene(name, buildIndex, build); }
        public static void LoadScene(string name) { Engine.LoadSceneNow(name); }
        public static void Frame() { Engine.Frame(); }
        public static void Run(float seconds)
        {
            int n = Math.Max(1, (int)Math.Ceiling(seconds / Time.deltaTime - 1e-4));
            for (int i = 0; i < n; i++) Engine.Frame();
        }
        public static bool QuitRequested { get { return Engine.quitRequested; } }
        public static IEnumerable<GameObject> AllObjects { get { return Engine.SceneObjects(); } }
        public static GameObject Find(string nameOrPath)
        {
            string[] parts = nameOrPath.Split('/');
            foreach (GameObject g in Engine.SceneObjects())
            {
                if (parts.Length == 1) { if (g.name == nameOrPath) return g; continue; }
                if (g.transform.parentT != null || g.name != parts[0]) continue;
                Transform t = g.transform.Find(string.Join("/", parts, 1, parts.Length - 1));
                if (t != null) return t.gameObject;
            }
            return null;
        }
        public static GameObject AsPrefab(GameObject go)
        {
            foreach (GameObject g in Engine.Subtree(go)) g.isPrefab = true;
            return go;
        }
        public static string CurrentScene { get { return Engine.currentScene; } }
        // Calls OnMouseDown on the components of go, as Unity's input does for a click on its collider.
        public static void SendMouseDown(GameObject go) { Engine.SendMessage(go, "OnMouseDown", null, false, SendMessageOptions.DontRequireReceiver, false); }
    }

    // ---------------------------------------------------------------- engine internals
    internal static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Behaviour> behaviours = new List<Behaviour>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        static List<Object> destroyQueue = new List<Object>();
        static Dictionary<string, KeyValuePair<int, Action>> scenes = new Dictionary<string, KeyValuePair<int, Action>>();
        internal static bool building;
        internal static string currentScene = "";
        internal static int currentIndex = -1;
        static string pendingScene;
        static AsyncOperation pendingOp;
        internal static bool quitRequested;
        internal static int frameCount;

        internal static void Reset()
        {
            foreach (GameObject g in objects.ToArray())
                if (!g.destroyed && g.transform.parentT == null) DestroyNow(g);
            objects.Clear(); behaviours.Clear(); coroutines.Clear(); destroyQueue.Clear(); scenes.Clear();
            Physics.Reset();
            building = false; currentScene = ""; currentIndex = -1; pendingScene = null; pendingOp = null;
            quitRequested = false; frameCount = 0; Time.time = 0f;
            Input.Reset(); GUI.Reset(); EventSystems.EventSystem.Reset();
        }

        internal static void Register(GameObject g) { objects.Add(g); }

        internal static IEnumerable<GameObject> SceneObjects()
        {
            foreach (GameObject g in objects.ToArray()) if (!g.destroyed && !g.isPrefab) yield return g;
        }

        internal static List<GameObject> Subtree(GameObject g)
        {
            List<GameObject> r = new List<GameObject>();
            AddSubtree(g, r);
            return r;
        }
        static void AddSubtree(GameObject g, List<GameObject> r)
        {
            r.Add(g);
            foreach (Transform c in g.transform.children.ToArray()) AddSubtree(c.go, r);
        }

        internal static GameObject FindActive(string name)
        {
            string[] parts = name.Split('/');
            bool rooted = name.StartsWith("/");
            foreach (GameObject g in SceneObjects())
            {
                if (!g.activeInHierarchy || g.name != parts[parts.Length - 1]) continue;
                Transform t = g.transform;
                bool ok = true;
                for (int i = parts.Length - 2; i >= 0 && ok; i--)
                {
                    if (i == 0 && rooted) { ok = t.parentT == null; break; }
                    t = t.parentT;
                    ok = t != null && t.go.name == parts[i];
                }
                if (ok) return g;
            }
            return null;
        }

        // ------------------------------------------------ lifecycle
        static Dictionary<KeyValuePair<Type, string>, MethodInfo[]> methodCache = new Dictionary<KeyValuePair<Type, string>, MethodInfo[]>();

        // All methods of that name declared on the script's own classes (any visibility, inherited).
        internal static MethodInfo[] Methods(Type t, string name)
        {
            KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(t, name);
            MethodInfo[] r;
            if (methodCache.TryGetValue(key, out r)) return r;
            List<MethodInfo> l = new List<MethodInfo>();
            for (Type x = t; x != null && x != typeof(MonoBehaviour) && x != typeof(Behaviour) && x != typeof(Component); x = x.BaseType)
                foreach (MethodInfo m in x.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition) l.Add(m);
            r = l.ToArray();
            methodCache[key] = r;
            return r;
        }

        static MethodInfo Method0(Type t, string name)
        {
            foreach (MethodInfo m in Methods(t, name)) if (m.GetParameters().Length == 0) return m;
            return null;
        }

        internal static void Invoke(Component target, MethodInfo m, object[] args)
        {
            object r;
            try { r = m.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); return; }
            IEnumerator en = r as IEnumerator;
            MonoBehaviour mb = target as MonoBehaviour;
            if (en != null && mb != null) StartCoroutine(mb, en);
        }

        static void Call(Behaviour b, string name)
        {
            MethodInfo m = Method0(b.GetType(), name);
            if (m != null) Invoke(b, m, null);
        }

        internal static void ComponentAdded(Component c)
        {
            Behaviour b = c as Behaviour;
            if (b != null) { behaviours.Add(b); RefreshBehaviour(b); }
        }

        internal static void RefreshBehaviour(Behaviour b)
        {
            if (building || b.go.isPrefab || b.destroyed) return;
            if (!b.awoken)
            {
                if (!b.go.activeInHierarchy) return;
                b.awoken = true;
                Call(b, "Awake");
                if (b.destroyed) return;
            }
            bool want = b.enabled && b.go.activeInHierarchy && !b.destroyed;
            if (want == b.enabledState) return;
            b.enabledState = want;
            Call(b, want ? "OnEnable" : "OnDisable");
            if (!b.go.activeInHierarchy && b is MonoBehaviour) StopCoroutines((MonoBehaviour)b);
        }

        internal static void RefreshHierarchy(GameObject g)
        {
            if (building || g.isPrefab) return;
            foreach (GameObject x in Subtree(g))
                foreach (Component c in x.components.ToArray())
                    if (c is Behaviour) RefreshBehaviour((Behaviour)c);
        }

        static void WakeAll()
        {
            foreach (GameObject g in objects.ToArray())
                if (!g.destroyed && !g.isPrefab && g.activeInHierarchy)
                    foreach (Component c in g.components.ToArray())
                        if (c is Behaviour) RefreshBehaviour((Behaviour)c);
        }

        // ------------------------------------------------ scenes
        internal static void RegisterScene(string name, int index, Action build) { scenes[name] = new KeyValuePair<int, Action>(index, build); }

        internal static string SceneName(int index)
        {
            foreach (KeyValuePair<string, KeyValuePair<int, Action>> s in scenes) if (s.Value.Key == index) return s.Key;
            return null;
        }
        internal static AsyncOperation RequestLoad(string name)
        {
            if (name == null || !scenes.ContainsKey(name))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return null;
            }
            pendingScene = name;
            pendingOp = new AsyncOperation();
            return pendingOp;
        }

        internal static void LoadSceneNow(string name)
        {
            KeyValuePair<int, Action> s;
            if (!scenes.TryGetValue(name, out s))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            foreach (GameObject g in objects.ToArray())
                if (!g.destroyed && !g.isPrefab && g.transform.parentT == null && !g.dontDestroy) DestroyNow(g);
            Cleanup();
            currentScene = name;
            currentIndex = s.Key;
            building = true;
            try { s.Value(); }
            catch (Exception e) { Debug.LogException(e); }
            finally { building = false; }
            WakeAll();
        }

        static void DoPendingLoad()
        {
            while (pendingScene != null)
            {
                string n = pendingScene;
                AsyncOperation op = pendingOp;
                pendingScene = null; pendingOp = null;
                LoadSceneNow(n);
                if (op != null) { op.isDone = true; op.progress = 1f; }
            }
        }

        // ------------------------------------------------ frame
        internal static void Frame()
        {
            DoPendingLoad();
            GUI.BeginFrame();
            RunStarts();
            foreach (Behaviour b in behaviours.ToArray()) if (Updatable(b)) Call(b, "FixedUpdate");
            foreach (Behaviour b in behaviours.ToArray()) if (Updatable(b)) Call(b, "Update");
            StepCoroutines(false);
            Physics.CheckTriggers();
            foreach (Behaviour b in behaviours.ToArray()) if (Updatable(b)) Call(b, "LateUpdate");
            GUI.BeginOnGUI();
            foreach (Behaviour b in behaviours.ToArray()) if (b.enabledState && !b.destroyed && !b.go.isPrefab && b is MonoBehaviour) Call(b, "OnGUI");
            GUI.EndOnGUI();
            StepCoroutines(true);
            ProcessDestroys();
            DoPendingLoad();
            Input.EndFrame();
            frameCount++;
            Time.time = (float)(frameCount * 0.02);
        }

        static bool Updatable(Behaviour b) { return b.started && b.enabledState && !b.destroyed && !b.go.isPrefab && b is MonoBehaviour; }

        static void RunStarts()
        {
            for (int pass = 0; pass < 100; pass++)
            {
                bool any = false;
                foreach (Behaviour b in behaviours.ToArray())
                {
                    if (b.started || !b.enabledState || b.destroyed || !(b is MonoBehaviour)) continue;
                    any = true;
                    b.started = true;
                    Call(b, "Start");
                }
                if (!any) break;
            }
        }

        // ------------------------------------------------ coroutines
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) { Debug.LogError("StartCoroutine: routine is null"); return null; }
            if (!owner.go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine();
            co.owner = owner;
            co.stack.Push(routine);
            coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine c in coroutines) if (c.owner == (object)owner) c.done = true;
        }

        static void Step(Coroutine co)
        {
            while (!co.done)
            {
                if (!Object.Alive(co.owner) || !co.owner.go.activeInHierarchy) { co.done = true; return; }
                IEnumerator top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); co.done = true; return; }
                if (!more)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) co.done = true;
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator) { co.stack.Push((IEnumerator)y); continue; }
                co.wait = y;
                co.yieldFrame = frameCount;
                WaitForSeconds ws = y as WaitForSeconds;
                if (ws != null) co.resumeAt = Time.time + ws.seconds;
                return;
            }
        }

        static bool Ready(Coroutine co, bool endOfFrame)
        {
            object w = co.wait;
            if (w is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame || co.yieldFrame >= frameCount) return false;
            if (w is WaitForSeconds) return Time.time >= co.resumeAt - 1e-4f;
            if (w is Coroutine) return ((Coroutine)w).done;
            if (w is AsyncOperation) return ((AsyncOperation)w).isDone;
            return true;
        }

        static void StepCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done) continue;
                if (!Object.Alive(co.owner) || !co.owner.go.activeInHierarchy) { co.done = true; continue; }
                if (Ready(co, endOfFrame)) Step(co);
            }
            coroutines.RemoveAll(c => c.done);
        }

        // ------------------------------------------------ SendMessage
        internal static void SendMessage(GameObject g, string name, object arg, bool hasArg, SendMessageOptions opt, bool broadcast)
        {
            bool received = false;
            List<GameObject> targets = broadcast ? Subtree(g) : new List<GameObject> { g };
            foreach (GameObject x in targets)
                foreach (Component c in x.components.ToArray())
                {
                    if (!(c is MonoBehaviour) || c.destroyed) continue;
                    MethodInfo pick = null;
                    foreach (MethodInfo m in Methods(c.GetType(), name))
                    {
                        ParameterInfo[] ps = m.GetParameters();
                        if (ps.Length == 1 && hasArg && Fits(arg, ps[0].ParameterType)) { pick = m; break; }
                        if (ps.Length == 0 && (pick == null || !hasArg)) pick = m;
                        if (ps.Length == 1 && !hasArg && pick == null) pick = m;
                    }
                    if (pick == null) continue;
                    received = true;
                    object[] args = null;
                    if (pick.GetParameters().Length == 1)
                    {
                        Type pt = pick.GetParameters()[0].ParameterType;
                        object a = hasArg ? arg : (pt.IsValueType ? Activator.CreateInstance(pt) : null);
                        if (a != null && !pt.IsInstanceOfType(a)) a = Convert.ChangeType(a, pt);
                        args = new object[] { a };
                    }
                    Invoke(c, pick, args);
                }
            if (!received && opt == SendMessageOptions.RequireReceiver)
                Debug.LogError((broadcast ? "BroadcastMessage " : "SendMessage ") + name + " has no receiver!");
        }

        static bool Fits(object arg, Type t)
        {
            if (arg == null) return !t.IsValueType;
            return t.IsInstanceOfType(arg) || (t.IsPrimitive && arg is IConvertible && arg.GetType().IsPrimitive);
        }

        // ------------------------------------------------ Instantiate
        internal static Object Instantiate(Object original, bool setPose, Vector3 pos, Quaternion rot)
        {
            if (!Object.Alive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject;
            if (src == null && original is Component) src = ((Component)original).go;
            if (src == null)
            {
                Object a = original.ShallowClone();
                a.name = original.name + "(Clone)";
                return a;
            }
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
            GameObject clone = CloneObject(src, map, pairs);
            clone.name = src.name + "(Clone)";
            foreach (KeyValuePair<Component, Component> p in pairs) CopyFields(p.Key, p.Value, map);
            Transform t = clone.transform;
            if (setPose) { t.localPosition = pos; t.localRotation = rot; }
            else { t.localPosition = src.transform.position; t.localRotation = src.transform.rotation; }
            RefreshHierarchy(clone);
            return original is GameObject ? clone : (Object)map[original];
        }

        static GameObject CloneObject(GameObject src, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            GameObject g = new GameObject(src.name, src.transform.GetType(), true);
            g.tag = src.tag; g.activeSelfField = src.activeSelfField;
            map[src] = g;
            map[src.transform] = g.transform;
            pairs.Add(new KeyValuePair<Component, Component>(src.transform, g.transform));
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.go = g;
                g.components.Add(n);
                if (n is Behaviour) behaviours.Add((Behaviour)n);
                map[c] = n;
                pairs.Add(new KeyValuePair<Component, Component>(c, n));
            }
            foreach (Transform child in src.transform.children)
            {
                if (child.destroyed) continue;
                GameObject cg = CloneObject(child.go, map, pairs);
                cg.transform.parentT = g.transform;
                g.transform.children.Add(cg.transform);
            }
            return g;
        }

        static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            for (Type t = from.GetType(); t != null && t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsDefined(typeof(NoCloneAttribute), false))
                        f.SetValue(to, Remap(f.GetValue(from), map));
        }

        static object Remap(object v, Dictionary<object, object> map)
        {
            if (v == null) return null;
            object n;
            if (v is Object) return map.TryGetValue(v, out n) ? n : v;
            Array arr = v as Array;
            if (arr != null)
            {
                Array copy = (Array)arr.Clone();
                if (arr.Rank == 1 && !arr.GetType().GetElementType().IsValueType)
                    for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(arr.GetValue(i), map), i);
                return copy;
            }
            Type vt = v.GetType();
            if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList src = (IList)v;
                IList copy = (IList)Activator.CreateInstance(vt);
                foreach (object e in src) copy.Add(Remap(e, map));
                return copy;
            }
            if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(Dictionary<,>))
            {
                IDictionary src = (IDictionary)v;
                IDictionary copy = (IDictionary)Activator.CreateInstance(vt);
                foreach (DictionaryEntry e in src) copy[Remap(e.Key, map)] = Remap(e.Value, map);
                return copy;
            }
            Events.UnityEventBase ev = v as Events.UnityEventBase;
            if (ev != null) return ev.CloneFor(target => map.TryGetValue(target, out n) ? n : target);
            return v;
        }

        // ------------------------------------------------ Destroy
        internal static void Destroy(Object o)
        {
            if (!Object.Alive(o) || o.destroyPending) return;
            o.destroyPending = true;
            destroyQueue.Add(o);
        }

        static void ProcessDestroys()
        {
            while (destroyQueue.Count > 0)
            {
                Object[] q = destroyQueue.ToArray();
                destroyQueue.Clear();
                foreach (Object o in q) DestroyNow(o);
            }
            Cleanup();
        }

        static void Cleanup()
        {
            objects.RemoveAll(g => g.destroyed);
            behaviours.RemoveAll(b => b.destroyed);
            coroutines.RemoveAll(c => c.done || !Object.Alive(c.owner));
        }

        internal static void DestroyNow(Object o)
        {
            if (!Object.Alive(o)) return;
            GameObject g = o as GameObject;
            if (g != null)
            {
                List<GameObject> all = Subtree(g);
                foreach (GameObject x in all)
                    foreach (Component c in x.components.ToArray())
                    {
                        Behaviour b = c as Behaviour;
                        if (b != null && b.enabledState) { b.enabledState = false; Call(b, "OnDisable"); }
                    }
                foreach (GameObject x in all)
                    foreach (Component c in x.components.ToArray())
                    {
                        Behaviour b = c as Behaviour;
                        if (b != null && b.awoken) Call(b, "OnDestroy");
                    }
                if (g.transform.parentT != null) { g.transform.parentT.children.Remove(g.transform); g.transform.parentT = null; }
                foreach (GameObject x in all)
                {
                    foreach (Component c in x.components) c.destroyed = true;
                    x.destroyed = true;
                }
                return;
            }
            Component comp = o as Component;
            if (comp != null)
            {
                if (comp is Transform)
                {
                    Debug.LogError("Can't destroy Transform component of '" + comp.name + "'. If you want to destroy the game object, please call 'Destroy' on the game object instead. Destroying the transform component is not allowed.");
                    o.destroyPending = false;
                    return;
                }
                Behaviour b = comp as Behaviour;
                if (b != null && b.enabledState) { b.enabledState = false; Call(b, "OnDisable"); }
                if (b != null && b.awoken) Call(b, "OnDestroy");
                comp.destroyed = true;
                comp.go.components.Remove(comp);
                return;
            }
            o.destroyed = true;
        }

        internal static void DontDestroyOnLoad(Object o)
        {
            GameObject g = o as GameObject;
            if (g == null && o is Component) g = ((Component)o).go;
            if (g != null) g.transform.root.go.dontDestroy = true;
        }

        internal static void Quit()
        {
            if (quitRequested) return;
            quitRequested = true;
            foreach (Behaviour b in behaviours.ToArray())
                if (!b.destroyed && b.go.activeInHierarchy && b is MonoBehaviour) Call(b, "OnApplicationQuit");
        }
    }

    // ---------------------------------------------------------------- coroutine types
    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        internal object wait;
        internal int yieldFrame;
        internal float resumeAt;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        public bool allowSceneActivation = true;
    }

    // ---------------------------------------------------------------- Time, Screen, Application
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get { return 0.02f; } }
        public static int frameCount { get { return Engine.frameCount; } }
    }

    public static class Screen
    {
        public static int width { get { return 1024; } }
        public static int height { get { return 768; } }
    }

    public enum RuntimePlatform { WindowsPlayer, WindowsEditor, OSXEditor, OSXPlayer, LinuxPlayer, LinuxEditor, IPhonePlayer, Android, WebGLPlayer }

    public static class Application
    {
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.WindowsPlayer;
        public static bool runInBackground { get; set; }
        public static int loadedLevel { get { return Engine.currentIndex; } }
        public static AsyncOperation LoadLevelAsync(int index) { return Engine.RequestLoad(Engine.SceneName(index)); }
        public static void Quit() { Engine.Quit(); }
        public static void OpenURL(string url) { Console.Out.WriteLine("OpenURL: " + url); }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { Engine.RequestLoad(sceneName); }
        public static void LoadScene(int sceneBuildIndex) { Engine.RequestLoad(Engine.SceneName(sceneBuildIndex)); }
    }
}
