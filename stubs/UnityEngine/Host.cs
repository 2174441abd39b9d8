// Stand-in for the Unity engine (UnityEngine): the host. It keeps the scene, runs frames the way
// Unity's player loop does (messages found by reflection, coroutines, Invoke, deferred Destroy,
// level loads) and gives the start and the tests a small API (frames, level list, loader, log).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static partial class Host
    {
        class Routine
        {
            public IEnumerator body;
            public MonoBehaviour owner;
            public GameObject ownerObject;
            public string name;
            public Coroutine handle;
            public int kind;            // 0 next frame, 1 seconds, 2 fixed step, 3 end of frame, 4 condition
            public int readyFrame;
            public float until;
            public Func<bool> condition;
        }

        class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public float due, repeat;
        }

        static readonly List<GameObject> s_objects = new List<GameObject>();
        static readonly List<Component> s_components = new List<Component>();
        static readonly List<Routine> s_routines = new List<Routine>();
        static readonly List<Invocation> s_invokes = new List<Invocation>();
        static readonly List<KeyValuePair<Object, float>> s_destroyQueue = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<Type, Dictionary<string, MethodInfo>> s_methods = new Dictionary<Type, Dictionary<string, MethodInfo>>();
        static readonly Dictionary<string, Type> s_types = new Dictionary<string, Type>();
        static List<MonoBehaviour> s_pendingAwake;
        static float s_fixedAccumulator;

        /// <summary>Every line written through Debug.Log (and the host's own notes).</summary>
        public static readonly List<string> Log = new List<string>();

        /// <summary>Exceptions thrown by the scripts' messages; each was logged and the frame went on, as in Unity.</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();

        /// <summary>Whether Debug.Log lines are echoed to stdout.</summary>
        public static bool EchoLog = true;

        /// <summary>The build settings' level list: index i is the level named Levels[i].</summary>
        public static string[] Levels = new string[0];

        /// <summary>Creates the objects of the level (index, name) that is being loaded.</summary>
        public static Action<int, string> LevelLoader;

        /// <summary>The frame length used by Frame() and Run().</summary>
        public static float FrameLength = 1f / 30f;

        /// <summary>Set by Application.Quit; Run stops when it is set.</summary>
        public static bool QuitRequested;

        internal static AsyncOperation PendingLoad;
        static int s_pendingIndex = -1;
        static int s_frame;

        internal static IEnumerable<GameObject> SceneObjects
        {
            get
            {
                List<GameObject> list = new List<GameObject>();
                foreach (GameObject go in s_objects) if (!go.m_destroyed) list.Add(go);
                return list;
            }
        }

        internal static IEnumerable<Component> LiveComponents
        {
            get
            {
                List<Component> list = new List<Component>();
                foreach (Component c in s_components) if (!c.m_destroyed) list.Add(c);
                return list;
            }
        }

        internal static void Write(string line)
        {
            Log.Add(line);
            if (EchoLog) Console.WriteLine(line);
        }

        // ---------------------------------------------------------------- host API

        /// <summary>Destroys every object and resets time, the random sequence, input, physics and the level list.</summary>
        public static void Reset()
        {
            foreach (GameObject go in s_objects.ToArray()) if (!go.m_destroyed && go.transform.parent == null) DestroyNow(go);
            s_objects.Clear();
            s_components.Clear();
            s_routines.Clear();
            s_invokes.Clear();
            s_destroyQueue.Clear();
            s_pendingAwake = null;
            s_fixedAccumulator = 0f;
            PendingLoad = null;
            s_pendingIndex = -1;
            s_frame = 0;
            QuitRequested = false;
            Levels = new string[0];
            LevelLoader = null;
            Log.Clear();
            Exceptions.Clear();
            Time.Reset();
            Random.Reset(0);
            Input.Reset();
            PhysicsWorld.Reset();
            MediaStatics.Reset();
            Application.loadedLevel = 0;
            Application.loadedLevelName = null;
        }

        /// <summary>Creates scene objects the way a loaded scene holds them: objects made inside
        /// build get Awake and OnEnable only when build returns, after their fields are set.</summary>
        public static void Scene(Action build)
        {
            bool outer = s_pendingAwake == null;
            if (outer) s_pendingAwake = new List<MonoBehaviour>();
            try { build(); }
            finally
            {
                if (outer)
                {
                    List<MonoBehaviour> pending = s_pendingAwake;
                    s_pendingAwake = null;
                    foreach (MonoBehaviour b in pending) Awaken(b);
                }
            }
        }

        /// <summary>Takes a GameObject (and its children) out of the scene, to serve as a prefab for Instantiate.</summary>
        public static GameObject MakePrefab(GameObject go)
        {
            foreach (Transform t in go.GetComponentsInChildren<Transform>(true))
            {
                s_objects.Remove(t.gameObject);
                t.gameObject.m_isPrefab = true;
                foreach (Component c in t.gameObject.m_components) s_components.Remove(c);
            }
            return go;
        }

        /// <summary>Runs one frame of frame length FrameLength.</summary>
        public static void Frame() { Frame(FrameLength); }

        /// <summary>Runs frames for the given seconds of real time, or until Application.Quit.</summary>
        public static void Run(float seconds)
        {
            for (float t = 0f; t < seconds - 1e-4f && !QuitRequested; t += FrameLength) Frame(FrameLength);
        }

        /// <summary>Runs one frame of dt seconds of real time (scaled by Time.timeScale for game time).</summary>
        public static void Frame(float dt)
        {
            s_frame++;
            Time.frameCount = s_frame;
            Time.realtimeSinceStartup += dt;
            float scaled = dt * Time.timeScale;
            Time.time += scaled;
            Input.BeginFrame();
            RunStarts();

            s_fixedAccumulator += scaled;
            int steps = 0;
            // At most 20 fixed steps run per frame here, and any backlog left in the accumulator
            // carries over to later frames; Unity bounds the catch-up with Time.maximumDeltaTime
            // instead.
            while (Time.fixedDeltaTime > 0f && s_fixedAccumulator >= Time.fixedDeltaTime - 1e-6f && steps < 20)
            {
                s_fixedAccumulator -= Time.fixedDeltaTime;
                steps++;
                Time.deltaTime = Time.fixedDeltaTime;
                CallAll("FixedUpdate");
                PhysicsWorld.Step(Time.fixedDeltaTime);
                ResumeRoutines(2);
            }
            Time.deltaTime = scaled;

            RunStarts();
            CallAll("Update");
            ResumeRoutines(0);
            RunInvokes();
            CallAll("LateUpdate");
            // Engine components are ticked after LateUpdate here, whereas Unity evaluates
            // animations between Update and LateUpdate.
            foreach (Component c in LiveComponents)
            {
                IEngineTick tick = c as IEngineTick;
                if (tick != null && c.gameObject.activeSelf) Guard(delegate { tick.EngineTick(scaled); });
            }
            GUI.BeginPass();
            // OnGUI runs once per script per frame here; Unity calls it several times a frame, for
            // layout, for repaint and once for each input event.
            foreach (Component c in LiveComponents)
            {
                MonoBehaviour b = c as MonoBehaviour;
                if (b == null || !b.m_enabled || !b.m_started || !b.gameObject.activeSelf) continue;
                MethodInfo m = FindMethod(b.GetType(), "OnGUI");
                if (m == null) continue;
                GUI.BeginCall();
                Call(b, m, null);
            }
            ResumeRoutines(3);
            RunDestroyQueue();
            Input.EndFrame();
            if (PendingLoad != null) DoLoad();
        }

        /// <summary>Sends OnApplicationPause(paused) to every script, as the device does on leaving or resuming the app.</summary>
        public static void Pause(bool paused) { Broadcast("OnApplicationPause", paused); }

        /// <summary>Sends OnApplicationQuit to every script, as the player does before it closes.</summary>
        public static void Quit() { Broadcast("OnApplicationQuit", null); }

        static void Broadcast(string message, object value)
        {
            foreach (Component c in LiveComponents)
            {
                MonoBehaviour b = c as MonoBehaviour;
                if (b != null && b.gameObject.activeSelf) SendTo(b, message, value);
            }
        }

        // ---------------------------------------------------------------- scene

        internal static void Register(GameObject go) { s_objects.Add(go); }

        internal static Type FindType(string name)
        {
            Type t;
            if (s_types.TryGetValue(name, out t)) return t;
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types; }
                foreach (Type c in types)
                    if (c != null && typeof(Component).IsAssignableFrom(c) && TypeNameMatches(c, name)) { t = c; break; }
                if (t != null) break;
            }
            s_types[name] = t;
            return t;
        }

        internal static bool TypeNameMatches(Type t, string name)
        {
            return t.Name == name || t.FullName == name;
        }

        internal static Component AddComponent(GameObject go, Type type, bool runMessages)
        {
            if (type == typeof(Transform)) return go.transform;
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (req.m_Type0 != null && go.GetComponent(req.m_Type0) == null) AddComponent(go, req.m_Type0, runMessages);
            Component c = (Component)Activator.CreateInstance(type, true);
            if (type.Assembly != typeof(Host).Assembly) FillSerialized(c, 0);
            c.m_gameObject = go;
            go.m_components.Add(c);
            if (!go.m_isPrefab) s_components.Add(c);
            MonoBehaviour b = c as MonoBehaviour;
            if (b != null && runMessages && !go.m_isPrefab && go.activeSelf)
            {
                if (s_pendingAwake != null) s_pendingAwake.Add(b);
                else Awaken(b);
            }
            return c;
        }

        static void Awaken(MonoBehaviour b)
        {
            if (b.m_awoken || b.m_destroyed || !b.gameObject.activeSelf) return;
            b.m_awoken = true;
            SendTo(b, "Awake", null);
            if (b.m_enabled && !b.m_destroyed && b.gameObject.activeSelf) SendTo(b, "OnEnable", null);
        }

        internal static void OnActiveChanged(GameObject go, bool active)
        {
            if (go.m_isPrefab || go.m_destroyed) return;
            foreach (Component c in go.m_components.ToArray())
            {
                MonoBehaviour b = c as MonoBehaviour;
                if (b == null || b.m_destroyed) continue;
                if (active)
                {
                    if (!b.m_awoken)
                    {
                        if (s_pendingAwake != null) s_pendingAwake.Add(b);
                        else Awaken(b);
                    }
                    else if (b.m_enabled) SendTo(b, "OnEnable", null);
                }
                else if (b.m_awoken)
                {
                    if (b.m_enabled) SendTo(b, "OnDisable", null);
                    StopCoroutines(b, null);
                }
            }
            if (!active) s_routines.RemoveAll(r => r.owner == null && r.ownerObject == go);
        }

        internal static void OnEnabledChanged(Behaviour behaviour, bool enabled)
        {
            MonoBehaviour b = behaviour as MonoBehaviour;
            if (b == null || !b.m_awoken || b.m_destroyed || !b.gameObject.activeSelf) return;
            SendTo(b, enabled ? "OnEnable" : "OnDisable", null);
        }

        static void RunStarts()
        {
            foreach (Component c in LiveComponents)
            {
                MonoBehaviour b = c as MonoBehaviour;
                if (b == null || b.m_started || !b.m_awoken || !b.m_enabled || !b.gameObject.activeSelf) continue;
                b.m_started = true;
                SendTo(b, "Start", null);
            }
        }

        static void CallAll(string message)
        {
            foreach (Component c in LiveComponents)
            {
                MonoBehaviour b = c as MonoBehaviour;
                if (b == null || !b.m_started || !b.m_enabled || b.m_destroyed || !b.gameObject.activeSelf) continue;
                MethodInfo m = FindMethod(b.GetType(), message);
                if (m != null) Call(b, m, null);
            }
        }

        // ---------------------------------------------------------------- messages

        static MethodInfo FindMethod(Type type, string name)
        {
            Dictionary<string, MethodInfo> byName;
            if (!s_methods.TryGetValue(type, out byName)) s_methods[type] = byName = new Dictionary<string, MethodInfo>();
            MethodInfo found;
            if (byName.TryGetValue(name, out found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
            {
                MethodInfo zero = null;
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition) continue;
                    int n = m.GetParameters().Length;
                    if (n == 1) { found = m; break; }
                    if (n == 0 && zero == null) zero = m;
                }
                if (found == null) found = zero;
            }
            byName[name] = found;
            return found;
        }

        /// <summary>Calls a method by name on one script (any access, 0 or 1 parameter); returns
        /// its result, or null when it has no such method.</summary>
        internal static object Invoke(MonoBehaviour b, string name, object value, bool keepRoutine)
        {
            MethodInfo m = FindMethod(b.GetType(), name);
            if (m == null) return null;
            return keepRoutine ? CallRaw(b, m, value) : Call(b, m, value);
        }

        static bool SendTo(MonoBehaviour b, string name, object value)
        {
            MethodInfo m = FindMethod(b.GetType(), name);
            if (m == null) return false;
            Call(b, m, value);
            return true;
        }

        internal static bool SendMessageTo(GameObject go, string methodName, object value)
        {
            if (go == null || !go.activeSelf) return false;
            bool received = false;
            foreach (Component c in go.m_components.ToArray())
            {
                MonoBehaviour b = c as MonoBehaviour;
                if (b == null || b.m_destroyed) continue;
                received |= SendTo(b, methodName, value);
            }
            return received;
        }

        static object Call(MonoBehaviour b, MethodInfo m, object value)
        {
            object result = CallRaw(b, m, value);
            IEnumerator routine = result as IEnumerator;
            // Any message that returns an IEnumerator runs as a coroutine here, Update and OnGUI
            // included; Unity reports a script error for Update, LateUpdate, FixedUpdate or OnGUI
            // written as a coroutine.
            if (routine != null) StartCoroutine(b, b.gameObject, routine, m.Name);
            return result;
        }

        static object CallRaw(MonoBehaviour b, MethodInfo m, object value)
        {
            ParameterInfo[] ps = m.GetParameters();
            object[] args = null;
            if (ps.Length == 1) args = new object[] { Convert(value, ps[0].ParameterType) };
            try { return m.Invoke(b, args); }
            catch (TargetInvocationException e) { Report(e.InnerException ?? e, b.GetType().Name + "." + m.Name); }
            catch (ArgumentException e) { Report(e, b.GetType().Name + "." + m.Name); }
            return null;
        }

        static object Convert(object value, Type type)
        {
            if (value == null) return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (type.IsInstanceOfType(value)) return value;
            if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(type) && !type.IsEnum)
                return System.Convert.ChangeType(value, type);
            return value;
        }

        static void Report(Exception e, string where)
        {
            Exceptions.Add(e);
            Write("Exception in " + where + ": " + e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
        }

        static void Guard(Action a)
        {
            try { a(); } catch (Exception e) { Report(e, "engine"); }
        }

        // ---------------------------------------------------------------- coroutines and Invoke

        internal static Coroutine StartCoroutine(MonoBehaviour owner, GameObject ownerObject, IEnumerator body, string name)
        {
            if (body == null) return null;
            Routine r = new Routine { body = body, owner = owner, ownerObject = ownerObject, name = name, handle = new Coroutine() };
            s_routines.Add(r);
            Step(r);
            return r.handle;
        }

        static void Step(Routine r)
        {
            bool more;
            try { more = r.body.MoveNext(); }
            catch (Exception e)
            {
                Report(e, (r.owner != null ? r.owner.GetType().Name : "coroutine") + " coroutine");
                more = false;
            }
            if (!more)
            {
                r.handle.m_done = true;
                s_routines.Remove(r);
                return;
            }
            object y = r.body.Current;
            r.kind = 0;
            r.readyFrame = s_frame + 1;
            r.condition = null;
            if (y is WaitForSeconds) { r.kind = 1; r.until = Time.time + ((WaitForSeconds)y).m_seconds; }
            else if (y is WaitForFixedUpdate) r.kind = 2;
            else if (y is WaitForEndOfFrame) r.kind = 3;
            else if (y is Coroutine) { Coroutine c = (Coroutine)y; r.kind = 4; r.condition = () => c.m_done; }
            else if (y is AsyncOperation) { AsyncOperation a = (AsyncOperation)y; r.kind = 4; r.condition = () => a.isDone; }
            else if (y is WWW) { WWW w = (WWW)y; r.kind = 4; r.condition = () => w.isDone; }
        }

        static bool Alive(Routine r)
        {
            if (r.owner != null) return !r.owner.m_destroyed && r.owner.gameObject.activeSelf;
            return r.ownerObject == null || r.ownerObject.activeSelf;
        }

        static void ResumeRoutines(int phase)
        {
            bool again = true;
            for (int pass = 0; again && pass < 8; pass++)
            {
                again = false;
                foreach (Routine r in s_routines.ToArray())
                {
                    if (!s_routines.Contains(r)) continue;
                    if (!Alive(r)) { s_routines.Remove(r); continue; }
                    bool ready;
                    if (r.kind == 4) ready = phase == 0 && s_frame >= r.readyFrame && r.condition();
                    else if (r.kind == 1) ready = phase == 0 && s_frame >= r.readyFrame && Time.time >= r.until;
                    else if (r.kind == 0) ready = phase == 0 && s_frame >= r.readyFrame && pass == 0;
                    else ready = r.kind == phase && pass == 0;
                    if (!ready) continue;
                    Step(r);
                    again = phase == 0;
                }
            }
        }

        internal static void StopCoroutines(MonoBehaviour owner, string name)
        {
            s_routines.RemoveAll(r => r.owner == owner && (name == null || r.name == name));
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            s_invokes.Add(new Invocation { owner = owner, method = method, due = Time.time + time, repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            s_invokes.RemoveAll(i => i.owner == owner && (method == null || i.method == method));
        }

        internal static bool IsInvoking(MonoBehaviour owner, string method)
        {
            return s_invokes.Exists(i => i.owner == owner && i.method == method);
        }

        static void RunInvokes()
        {
            foreach (Invocation i in s_invokes.ToArray())
            {
                if (i.owner.m_destroyed) { s_invokes.Remove(i); continue; }
                if (Time.time < i.due || !i.owner.gameObject.activeSelf) continue;
                if (i.repeat > 0f) i.due += i.repeat;
                else s_invokes.Remove(i);
                // A method name the script lacks is skipped without a message here; Unity logs
                // that the invoked method couldn't be called.
                Invoke(i.owner, i.method, null, false);
            }
        }

        // ---------------------------------------------------------------- destroy and instantiate

        internal static void QueueDestroy(Object obj, float t)
        {
            s_destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        static void RunDestroyQueue()
        {
            foreach (KeyValuePair<Object, float> d in s_destroyQueue.ToArray())
            {
                if (d.Value > Time.time + 1e-5f) continue;
                s_destroyQueue.Remove(d);
                if (!d.Key.m_destroyed) DestroyNow(d.Key);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            GameObject go = obj as GameObject;
            if (go != null)
            {
                foreach (Transform child in go.transform.m_children.ToArray()) DestroyNow(child.gameObject);
                foreach (Component c in go.m_components.ToArray()) if (!(c is Transform)) DestroyNow(c);
                go.m_destroyed = true;
                go.transform.m_destroyed = true;
                if (go.transform.m_parent != null) go.transform.m_parent.m_children.Remove(go.transform);
                s_objects.Remove(go);
                s_components.Remove(go.transform);
                s_routines.RemoveAll(r => r.ownerObject == go);
                return;
            }
            Component comp = obj as Component;
            if (comp != null)
            {
                // Destroying a Transform destroys its whole GameObject here; Unity refuses to
                // destroy a Transform and logs an error.
                if (comp is Transform) { DestroyNow(comp.gameObject); return; }
                MonoBehaviour b = comp as MonoBehaviour;
                if (b != null && b.m_awoken)
                {
                    if (b.m_enabled && b.gameObject.activeSelf) SendTo(b, "OnDisable", null);
                    SendTo(b, "OnDestroy", null);
                }
                comp.m_destroyed = true;
                comp.gameObject.m_components.Remove(comp);
                s_components.Remove(comp);
                if (b != null)
                {
                    StopCoroutines(b, null);
                    s_invokes.RemoveAll(i => i.owner == b);
                }
                return;
            }
            obj.m_destroyed = true;
        }

        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            if (original == null)
            {
                Debug.LogError("The thing you want to instantiate is null.");
                return null;
            }
            GameObject source = original as GameObject;
            Component sourceComponent = original as Component;
            if (sourceComponent != null) source = sourceComponent.gameObject;
            if (source == null)
            {
                Object copy = (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
                copy.m_id = Object.NewId();
                copy.name = original.name + "(Clone)";
                copy.AfterClone();
                return copy;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            List<MonoBehaviour> created = new List<MonoBehaviour>();
            GameObject root = CloneTree(source, null, map, created);
            root.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                Component from = pair.Key as Component, to = pair.Value as Component;
                if (from == null || from is Transform) continue;
                CopyFields(from, to, map);
                to.AfterClone();
                Behaviour fb = from as Behaviour;
                if (fb != null) ((Behaviour)to).m_enabled = fb.m_enabled;
            }
            if (position.HasValue) root.transform.position = position.Value;
            if (rotation.HasValue) root.transform.rotation = rotation.Value;
            foreach (MonoBehaviour b in created)
                if (s_pendingAwake != null) s_pendingAwake.Add(b);
                else Awaken(b);
            if (sourceComponent != null) return map[sourceComponent];
            return root;
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map, List<MonoBehaviour> created)
        {
            GameObject go = new GameObject(source.name);
            go.m_active = source.m_active;
            go.tag = source.tag;
            go.layer = source.layer;
            go.transform.CopyLocal(source.transform);
            if (parent != null)
            {
                go.transform.m_parent = parent;
                parent.m_children.Add(go.transform);
            }
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (Component c in source.m_components)
            {
                if (c is Transform || c.m_destroyed) continue;
                Component copy = AddComponent(go, c.GetType(), false);
                map[c] = copy;
                if (copy is MonoBehaviour) created.Add((MonoBehaviour)copy);
            }
            foreach (Transform child in source.transform.m_children)
                CloneTree(child.gameObject, go.transform, map, created);
            return go;
        }

        /// <summary>As Unity's serializer does for a new script: null serialized fields become empty
        /// arrays and lists, "" and new instances of [Serializable] classes.</summary>
        static void FillSerialized(object target, int depth)
        {
            for (Type t = target.GetType(); t != null && t.Assembly != typeof(Host).Assembly && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || f.IsInitOnly || (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) || f.GetValue(target) != null) continue;
                    Type ft = f.FieldType;
                    if (ft == typeof(string)) f.SetValue(target, "");
                    else if (ft.IsArray && ft.GetArrayRank() == 1) f.SetValue(target, Array.CreateInstance(ft.GetElementType(), 0));
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(target, Activator.CreateInstance(ft));
                    else if (depth < 4 && ft.IsClass && !typeof(Object).IsAssignableFrom(ft) && !typeof(Delegate).IsAssignableFrom(ft)
                        && ft.IsDefined(typeof(SerializableAttribute), false) && ft.GetConstructor(Type.EmptyTypes) != null)
                    {
                        object value = Activator.CreateInstance(ft);
                        FillSerialized(value, depth + 1);
                        f.SetValue(target, value);
                    }
                }
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
            {
                bool engine = t.Assembly == typeof(Host).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!engine && (f.IsNotSerialized || (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)))) continue;
                    if (typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    f.SetValue(to, engine ? f.GetValue(from) : CopyValue(f.GetValue(from), map, 0));
                }
            }
        }

        static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
        {
            if (value == null) return null;
            Object uo = value as Object;
            if (uo != null)
            {
                Object mapped;
                return map.TryGetValue(uo, out mapped) ? mapped : value;
            }
            Type type = value.GetType();
            if (type.IsPrimitive || type.IsEnum || value is string || depth > 6) return value;
            Array array = value as Array;
            if (array != null)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map, depth + 1), i);
                return copy;
            }
            IList list = value as IList;
            if (list != null && type.IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(type);
                foreach (object item in list) copy.Add(CopyValue(item, map, depth + 1));
                return copy;
            }
            if (type.IsDefined(typeof(SerializableAttribute), false) && type.Namespace != "System" && !type.IsValueType && type.Assembly != typeof(Host).Assembly
                && type.GetConstructor(Type.EmptyTypes) != null)
            {
                object copy = Activator.CreateInstance(type);
                for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (!f.IsNotSerialized) f.SetValue(copy, CopyValue(f.GetValue(value), map, depth + 1));
                return copy;
            }
            return value;
        }

        // ---------------------------------------------------------------- levels

        internal static int LevelIndex(string name)
        {
            int i = Array.IndexOf(Levels, name);
            if (i < 0) Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
            return i;
        }

        internal static AsyncOperation RequestLoad(int index)
        {
            AsyncOperation op = new AsyncOperation();
            if (index < 0 || index >= Levels.Length)
            {
                if (index >= 0) Debug.LogError("Level " + index + " couldn't be loaded because it is not in the build settings.");
                op.m_done = true;
                return op;
            }
            PendingLoad = op;
            s_pendingIndex = index;
            return op;
        }

        static void DoLoad()
        {
            AsyncOperation op = PendingLoad;
            int index = s_pendingIndex;
            PendingLoad = null;
            s_pendingIndex = -1;
            foreach (GameObject go in s_objects.ToArray())
                if (!go.m_destroyed && go.transform.parent == null && !go.m_keepOnLoad) DestroyNow(go);
            Application.loadedLevel = index;
            Application.loadedLevelName = Levels[index];
            Time.levelLoadTime = Time.time;
            Write("Loading level " + index + " (" + Levels[index] + ")");
            Scene(delegate { if (LevelLoader != null) LevelLoader(index, Levels[index]); });
            // The asynchronous load completes at the end of the frame that requested it here,
            // while Unity's load runs in the background over several frames.
            op.m_done = true;
            Broadcast("OnLevelWasLoaded", index);
        }
    }
}
