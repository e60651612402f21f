// Stand-in for the Unity engine (UnityEngine): the player loop that the host program drives.
// It keeps the objects, calls the scripts' messages in Unity's order, runs coroutines and Invoke,
// steps the 2D physics, destroys at the end of the frame and loads the scenes the host registered.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        sealed class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public object wait;
            public float until;
            public bool stopped;
        }

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
        static readonly List<Collider2D> colliders = new List<Collider2D>();
        static readonly List<Rigidbody2D> bodies = new List<Rigidbody2D>();
        static readonly List<List<GameObject>> builds = new List<List<GameObject>>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<Tuple<MonoBehaviour, string, float>> invokes = new List<Tuple<MonoBehaviour, string, float>>();
        static readonly List<Object> doomed = new List<Object>();
        static readonly List<Tuple<string, bool, AsyncOperation>> loads = new List<Tuple<string, bool, AsyncOperation>>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<Tuple<Type, string>, MethodInfo> methods = new Dictionary<Tuple<Type, string>, MethodInfo>();
        static HashSet<Tuple<Collider2D, Collider2D>> touching = new HashSet<Tuple<Collider2D, Collider2D>>();
        static float fixedTime;

        // Where Debug.Log and the stand-ins print.
        public static Action<string> Output = Console.WriteLine;

        public static bool QuitRequested { get; internal set; }

        public static IEnumerable<GameObject> Objects { get { return objects.FindAll(o => !o.destroyed); } }

        // Clears the world, the clock, the input, the saves (opened from prefsPath, or none) and the
        // stand-ins' state.
        public static void Reset(string prefsPath, int seed)
        {
            foreach (GameObject go in objects) MarkDestroyed(go);
            objects.Clear(); scripts.Clear(); colliders.Clear(); bodies.Clear(); builds.Clear();
            routines.Clear(); invokes.Clear(); doomed.Clear(); loads.Clear(); scenes.Clear(); touching.Clear();
            Resources.registered.Clear();
            Time.Reset();
            fixedTime = 0;
            Input.mouseDown = false;
            Input.keysDown.Clear();
            QuitRequested = false;
            Random.source = new System.Random(seed);
            PlayerPrefs.Open(prefsPath);
            Social.Active = null;
            Stands.Reset();
        }

        public static void RegisterScene(string name, Action build) { scenes[name] = build; }

        public static void RegisterResource(string path, Object asset) { Resources.registered[path] = asset; }

        public static void SetMouseDown() { Input.mouseDown = true; }

        public static void SetKeyDown(KeyCode key) { Input.keysDown.Add(key); }

        // Objects made between BeginBuild and EndBuild wake together when it ends: all their Awakes
        // come before any of their Starts.
        public static void BeginBuild() { builds.Add(new List<GameObject>()); }

        public static void EndBuild()
        {
            List<GameObject> made = builds[builds.Count - 1];
            builds.RemoveAt(builds.Count - 1);
            foreach (GameObject go in made) go.live = true;
            foreach (GameObject go in made)
            {
                Transform parent = go.transform.parentT;
                if ((parent == null || !made.Contains(parent.gameObject)) && go.activeInHierarchy) Activate(go);
            }
        }

        internal static void Created(GameObject go)
        {
            objects.Add(go);
            if (builds.Count > 0) builds[builds.Count - 1].Add(go);
            else go.live = true;
        }

        internal static void Attached(Component c)
        {
            if (c is MonoBehaviour mb) scripts.Add(mb);
            else if (c is Collider2D col) colliders.Add(col);
            else if (c is Rigidbody2D body) bodies.Add(body);
        }

        internal static void ComponentAdded(Component c)
        {
            if (!c.owner.live || !c.owner.activeInHierarchy) return;
            if (c is MonoBehaviour mb) Wake(mb);
            else c.Activated();
        }

        static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake");
            }
            if (mb.isOn && !mb.onEnabled && !mb.destroyed && mb.owner.activeInHierarchy)
            {
                mb.onEnabled = true;
                Call(mb, "OnEnable");
            }
        }

        static void Activate(GameObject go)
        {
            if (!go.live) return;
            foreach (Component c in go.components.ToArray())
            {
                if (!go.activeInHierarchy) return;
                if (c.destroyed) continue;
                if (c is MonoBehaviour mb) Wake(mb);
                else c.Activated();
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf && go.activeInHierarchy) Activate(child.gameObject);
            }
        }

        static void Deactivate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb && mb.onEnabled)
                {
                    mb.onEnabled = false;
                    Call(mb, "OnDisable");
                }
            }
            routines.ForEach(r => { if (r.owner.owner == go) r.stopped = true; });
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf) Deactivate(child.gameObject);
            }
        }

        internal static void ActivityChanged(GameObject go, bool was)
        {
            if (!go.live || go.destroyed) return;
            bool now = go.activeInHierarchy;
            if (now && !was) Activate(go);
            else if (was && !now) Deactivate(go);
        }

        internal static void SetEnabled(Behaviour b, bool value)
        {
            if (b.isOn == value) return;
            b.isOn = value;
            if (!(b is MonoBehaviour mb) || !b.owner.live || !b.owner.activeInHierarchy || !mb.awoken) return;
            if (value && !mb.onEnabled) { mb.onEnabled = true; Call(mb, "OnEnable"); }
            else if (!value && mb.onEnabled) { mb.onEnabled = false; Call(mb, "OnDisable"); }
        }

        static MethodInfo Find(Type type, string name)
        {
            Tuple<Type, string> key = Tuple.Create(type, name);
            MethodInfo found;
            if (methods.TryGetValue(key, out found)) return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name) { found = m; break; }
                }
            }
            methods[key] = found;
            return found;
        }

        // Sends a message by name, as the engine does, to one script. An exception is printed and
        // the frame goes on.
        public static object Call(MonoBehaviour target, string message, params object[] args)
        {
            MethodInfo m = Find(target.GetType(), message);
            if (m == null) return null;
            try
            {
                return m.Invoke(target, m.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Output("Exception in " + target.GetType().Name + "." + message + ": " + e.InnerException);
                return null;
            }
        }

        // Sends a message to every script on every live, active object.
        public static void Broadcast(string message, params object[] args)
        {
            foreach (MonoBehaviour mb in scripts.ToArray())
            {
                if (!mb.destroyed && mb.owner.live && mb.owner.activeInHierarchy) Call(mb, message, args);
            }
        }

        static bool Runs(MonoBehaviour mb) { return !mb.destroyed && mb.owner.live && mb.isOn && mb.owner.activeInHierarchy; }

        // One frame of dt seconds of real time.
        public static void Frame(float dt)
        {
            Time.realtimeSinceStartup += dt;
            Time.unscaledDelta = dt;
            float delta = dt * Time.timeScale;
            fixedTime += delta;
            // Unlike Unity, which caps the catch-up with Time.maximumDeltaTime, this loop runs as
            // many fixed steps as the frame's scaled time covers. For example, a 1 s frame with a
            // 0.02 s fixedDeltaTime gives 50 FixedUpdate rounds before the Updates. The 1e-5 slack
            // keeps a step that float drift has left just short, such as 0.0199999, from being
            // dropped.
            while (fixedTime >= Time.fixedDeltaTime - 1e-5f)
            {
                fixedTime -= Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                FixedStep();
            }
            Time.deltaTime = delta;
            Time.time += delta;

            MonoBehaviour[] now = scripts.ToArray();
            foreach (MonoBehaviour mb in now)
            {
                if (!Runs(mb) || mb.started) continue;
                mb.started = true;
                if (Call(mb, "Start") is IEnumerator routine) StartCoroutine(mb, routine);
            }
            foreach (MonoBehaviour mb in now) if (mb.started && Runs(mb)) Call(mb, "Update");

            RunRoutines(false);
            foreach (Tuple<MonoBehaviour, string, float> due in invokes.FindAll(i => i.Item3 <= Time.time))
            {
                invokes.Remove(due);
                if (due.Item1) Call(due.Item1, due.Item2);
            }
            RunRoutines(true);
            Input.mouseDown = false;
            Input.keysDown.Clear();

            foreach (Object o in doomed.ToArray()) DestroyNow(o);
            doomed.Clear();
            objects.RemoveAll(o => o.destroyed);
            scripts.RemoveAll(o => o.destroyed);
            colliders.RemoveAll(o => o.destroyed);
            bodies.RemoveAll(o => o.destroyed);

            while (loads.Count > 0)
            {
                Tuple<string, bool, AsyncOperation> load = loads[0];
                loads.RemoveAt(0);
                if (!load.Item2)
                {
                    foreach (GameObject go in objects.ToArray())
                        if (go.transform.parentT == null && !go.keep && !go.destroyed) DestroyNow(go);
                    objects.RemoveAll(o => o.destroyed);
                    scripts.RemoveAll(o => o.destroyed);
                }
                Action build;
                if (scenes.TryGetValue(load.Item1, out build))
                {
                    BeginBuild();
                    build();
                    EndBuild();
                }
                else Output("Scene '" + load.Item1 + "' couldn't be loaded: the host has not registered it");
                load.Item3.isDone = true;
            }
        }

        static void FixedStep()
        {
            foreach (MonoBehaviour mb in scripts.ToArray()) if (mb.started && Runs(mb)) Call(mb, "FixedUpdate");
            foreach (Rigidbody2D body in bodies.ToArray())
                if (!body.destroyed && body.owner.live && body.owner.activeInHierarchy) body.Step(Time.fixedDeltaTime);

            List<Collider2D> live = colliders.FindAll(c => !c.destroyed && c.isOn && c.owner.live && c.owner.activeInHierarchy);
            HashSet<Tuple<Collider2D, Collider2D>> overlapping = new HashSet<Tuple<Collider2D, Collider2D>>();
            for (int i = 0; i < live.Count; i++)
            {
                for (int j = i + 1; j < live.Count; j++)
                {
                    Collider2D a = live[i], b = live[j];
                    // Only pairs with at least one trigger are tested. Two solid colliders never
                    // receive OnCollisionEnter2D here, and unlike Unity, a trigger pair fires even
                    // when neither side has a Rigidbody2D.
                    if (!a.isTrigger && !b.isTrigger) continue;
                    Rigidbody2D body = a.AttachedBody();
                    if (body != null && body == b.AttachedBody()) continue;
                    if (Collider2D.Overlap(a, b)) overlapping.Add(Tuple.Create(a, b));
                }
            }
            foreach (Tuple<Collider2D, Collider2D> pair in overlapping)
            {
                if (touching.Contains(pair)) continue;
                Touch(pair.Item1, pair.Item2, "OnTriggerEnter2D");
                Touch(pair.Item2, pair.Item1, "OnTriggerEnter2D");
            }
            foreach (Tuple<Collider2D, Collider2D> pair in touching)
            {
                if (overlapping.Contains(pair)) continue;
                Touch(pair.Item1, pair.Item2, "OnTriggerExit2D");
                Touch(pair.Item2, pair.Item1, "OnTriggerExit2D");
            }
            touching = overlapping;
        }

        // Trigger messages reach every script on the collider's object, enabled or not.
        static void Touch(Collider2D self, Collider2D other, string message)
        {
            if (self.destroyed) return;
            foreach (Component c in self.owner.components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed) Call(mb, message, other);
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps)
        {
            Routine r = new Routine { owner = owner, steps = steps };
            routines.Add(r);
            Step(r);
        }

        internal static void StopCoroutine(MonoBehaviour owner, IEnumerator steps)
        {
            routines.ForEach(r => { if (r.owner == owner && r.steps == steps) r.stopped = true; });
        }

        static void Step(Routine r)
        {
            bool more;
            try
            {
                more = r.steps.MoveNext();
            }
            catch (Exception e)
            {
                Output("Exception in coroutine of " + r.owner.GetType().Name + ": " + e);
                more = false;
            }
            if (!more || r.stopped)
            {
                r.stopped = true;
                routines.Remove(r);
                return;
            }
            r.wait = r.steps.Current;
            if (r.wait is WaitForSeconds ws) r.until = Time.time + ws.seconds;
        }

        static void RunRoutines(bool endOfFrame)
        {
            foreach (Routine r in routines.ToArray())
            {
                if (r.stopped || !r.owner || !r.owner.owner.activeInHierarchy)
                {
                    routines.Remove(r);
                    continue;
                }
                // Unity runs a yielded IEnumerator as a nested coroutine and waits for it to
                // finish. Here it is not run at all: like any value that is not a
                // YieldInstruction, it counts as yield null, so the routine resumes next frame.
                bool ready = endOfFrame ? r.wait is WaitForEndOfFrame
                    : r.wait == null || (r.wait is WaitForSeconds && Time.time >= r.until)
                      || (r.wait is AsyncOperation op && op.isDone) || !(r.wait is YieldInstruction);
                if (ready) Step(r);
            }
        }

        internal static void Invoke(MonoBehaviour owner, string method, float delay)
        {
            invokes.Add(Tuple.Create(owner, method, Time.time + delay));
        }

        internal static void Destroy(Object obj)
        {
            if (obj && !doomed.Contains(obj)) doomed.Add(obj);
        }

        static void DestroyNow(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject go)
            {
                if (go.live && go.activeInHierarchy) Deactivate(go);
                if (go.transform.parentT != null) go.transform.parentT.children.Remove(go.transform);
                go.transform.parentT = null;
                // No OnDestroy message is sent anywhere in this stub, unlike Unity, which calls it
                // on each script of a destroyed object. Only OnDisable runs, through Deactivate,
                // and only for scripts that had been enabled.
                MarkDestroyed(go);
                return;
            }
            Component c = obj as Component;
            if (c == null) { obj.destroyed = true; return; }
            if (c is MonoBehaviour mb && mb.onEnabled)
            {
                mb.onEnabled = false;
                Call(mb, "OnDisable");
            }
            c.destroyed = true;
            c.owner.components.Remove(c);
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
            foreach (Transform child in go.transform.children) MarkDestroyed(child.gameObject);
        }

        internal static AsyncOperation Load(string name, bool additive)
        {
            AsyncOperation op = new AsyncOperation();
            loads.Add(Tuple.Create(name, additive, op));
            return op;
        }

        // Instantiate: clones the hierarchy with its components; public and [SerializeField] fields
        // are copied, and references into the cloned hierarchy point at the clone's own parts.
        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            BeginBuild();
            GameObject copy = CopyTree(source, null, map);
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map);
            Transform t = copy.transform;
            t.localPosition = position ?? source.transform.position;
            t.localAngle = rotation.HasValue ? rotation.Value.degrees : source.transform.worldAngle;
            EndBuild();
            return map[original];
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name) { tag = source.tag, active = source.active };
            map[source] = copy;
            map[source.transform] = copy.transform;
            if (parent != null)
            {
                copy.transform.parentT = parent;
                parent.children.Add(copy.transform);
            }
            for (int i = 1; i < source.components.Count; i++)
            {
                Component part = (Component)Activator.CreateInstance(source.components[i].GetType());
                copy.Attach(part);
                map[source.components[i]] = part;
            }
            foreach (Transform child in source.transform.children) CopyTree(child.gameObject, copy.transform, map);
            return copy;
        }

        static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsPublic && !f.IsDefined(typeof(SerializeField))) continue;
                    if (f.IsNotSerialized || f.IsInitOnly || !Serializable(f.FieldType)) continue;
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
            }
        }

        // As the engine keeps them: plain values, strings, objects, arrays, lists and [Serializable]
        // classes, but not delegates.
        static bool Serializable(Type t)
        {
            if (t.IsValueType || t == typeof(string) || t.IsArray || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return true;
            // Any type marked [Serializable] passes, Dictionary included, although Unity does not
            // serialize dictionaries. A Dictionary field on a clone therefore ends up pointing at
            // the original's dictionary instead of keeping its own.
            return t.IsSerializable && !typeof(Delegate).IsAssignableFrom(t);
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object mine) ? mine : o;
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(Remap(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Remap(item, map));
                return copy;
            }
            // Instances of [Serializable] classes come back as the same reference, so a clone
            // shares them with its original, whereas Unity's Instantiate gives the clone its own
            // copies. Arrays and lists are fresh, but any such class items inside them are still
            // shared.
            return value;
        }
    }
}
