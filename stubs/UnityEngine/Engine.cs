// The engine stand-in's own entry (not a Unity API): the frame loop that the host steps, the
// MonoBehaviour lifecycle and messages by reflection, coroutines, Invoke, Destroy at the end of
// the frame, scene loading through builders the host registers, prefab assets and Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Invocation { public MonoBehaviour owner; public string method; public float time; }

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<string> sceneOrder = new List<string>();
        internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        internal static int buildingAssets;
        static int deferring;
        static readonly List<GameObject> deferred = new List<GameObject>();
        static float fixedAccumulator;
        static string pendingScene;
        internal static int loadedLevel = -1;

        /// <summary>Seconds of unscaled time that one Step runs.</summary>
        public static float frameTime = 0.02f;
        /// <summary>Set by Application.Quit; the host's loop ends after that frame.</summary>
        public static bool quitting;
        /// <summary>Every exception a script threw inside the loop; Unity logs them and goes on.</summary>
        public static readonly List<Exception> errors = new List<Exception>();

        public static void RegisterScene(string name, Action build) { scenes[name] = build; sceneOrder.Add(name); }
        public static void RegisterResource(string path, Object asset) { resources[path] = asset; }

        /// <summary>Objects made inside this scope are assets (prefabs): out of the scene, no lifecycle.</summary>
        public static IDisposable BuildingAssets() { buildingAssets++; return new Scope(() => buildingAssets--); }

        /// <summary>Objects made inside this scope wake when it ends, after their fields are set.</summary>
        internal static IDisposable Deferred() { deferring++; return new Scope(EndDeferred); }

        class Scope : IDisposable
        {
            readonly Action end;
            public Scope(Action end) { this.end = end; }
            public void Dispose() { end(); }
        }

        static void EndDeferred()
        {
            if (--deferring > 0) return;
            List<GameObject> woken = new List<GameObject>(new HashSet<GameObject>(deferred));
            woken.Sort((a, b) => deferred.IndexOf(a) - deferred.IndexOf(b));
            deferred.Clear();
            foreach (GameObject go in woken) Activate(go);
        }

        /// <summary>Forgets every object, scene, prefab and timer: a fresh engine for the next test.</summary>
        public static void Reset()
        {
            foreach (GameObject go in LiveObjects()) MarkDestroyed(go);
            roots.Clear(); behaviours.Clear(); coroutines.Clear(); invokes.Clear(); destroyQueue.Clear();
            scenes.Clear(); sceneOrder.Clear(); resources.Clear(); errors.Clear();
            pendingScene = null; loadedLevel = -1; quitting = false;
            fixedAccumulator = 0; deferring = 0; buildingAssets = 0; deferred.Clear();
            Time.Reset(); Input.Reset(); Physics.Reset(); PlayerPrefs.Reload();
        }

        public static void LoadScene(string name) { pendingScene = name; }
        public static void LoadScene(int index) { pendingScene = sceneOrder[index]; }

        /// <summary>Runs one frame: Start, fixed steps with physics, Update, coroutines and Invoke,
        /// LateUpdate, then destroys and scene loads at the end of the frame.</summary>
        public static void Step()
        {
            Time.BeginFrame(frameTime);
            Input.BeginFrame();
            StartPass();
            if (Time.fixedDeltaTime > 0)
            {
                fixedAccumulator += Time.deltaTime;
                while (fixedAccumulator >= Time.fixedDeltaTime * 0.999f)
                {
                    fixedAccumulator -= Time.fixedDeltaTime;
                    Time.inFixedStep = true;
                    ForLive("FixedUpdate");
                    Physics.Simulate(Time.fixedDeltaTime);
                    Time.inFixedStep = false;
                }
            }
            ForLive("Update");
            RunCoroutines();
            RunInvokes();
            ForLive("LateUpdate");
            EndOfFrame();
            Input.EndFrame();
        }

        /// <summary>Runs frames for the given unscaled seconds, or until the game quits.</summary>
        public static void Run(float seconds)
        {
            for (float t = 0; t < seconds - frameTime * 0.5f && !quitting; t += frameTime) Step();
        }

        static void StartPass()
        {
            for (int n = 0; n < 10; n++)
            {
                bool any = false;
                foreach (MonoBehaviour b in behaviours.ToArray())
                    if (b.live && !b.started && !b.destroyed) { RunStart(b); any = true; }
                if (!any) return;
            }
        }

        static void RunStart(MonoBehaviour b)
        {
            b.started = true;
            IEnumerator routine = CallMethod(b, "Start", null) as IEnumerator;
            if (routine != null) StartCoroutine(b, routine, null);
        }

        static void ForLive(string method)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (!b.live || b.destroyed) continue;
                if (!b.started) RunStart(b);
                if (b.live && !b.destroyed) CallMethod(b, method, null);
            }
            behaviours.RemoveAll(b => b.destroyed);
        }

        // ---------------------------------------------------------------- lifecycle

        internal static IEnumerable<GameObject> LiveObjects()
        {
            foreach (GameObject r in roots.ToArray())
                foreach (Transform t in r.transform.SelfAndDescendants()) yield return t.gameObject;
        }

        /// <summary>Wakes and enables what became active under go, as Unity does on activation.</summary>
        internal static void Activate(GameObject go)
        {
            if (go.isAsset) return;
            if (deferring > 0) { deferred.Add(go); return; }
            foreach (Transform t in go.transform.SelfAndDescendants())
                foreach (Component c in t.gameObject.components.ToArray())
                    if (c is Behaviour) Refresh((Behaviour)c);
        }

        internal static void ActivityChanged(GameObject go)
        {
            if (go.isAsset) return;
            foreach (Transform t in go.transform.SelfAndDescendants())
                if (!t.gameObject.activeInHierarchy)
                    foreach (Component c in t.gameObject.components)
                        if (c is MonoBehaviour) StopCoroutines((MonoBehaviour)c, x => true);
            Activate(go);
        }

        internal static void Refresh(Behaviour b)
        {
            GameObject go = b.gameObject;
            if (b.destroyed || go == null || go.isAsset || deferring > 0) return;
            bool activeH = go.activeInHierarchy;
            if (activeH && !b.awoken)
            {
                b.awoken = true;
                if (b is MonoBehaviour) CallMethod(b, "Awake", null);
                if (b.destroyed) return;
            }
            bool live = activeH && b.enabled && b.awoken;
            if (live == b.live) return;
            b.live = live;
            if (b is MonoBehaviour) CallMethod(b, live ? "OnEnable" : "OnDisable", null);
        }

        internal static void QueueDestroy(Object obj, float time) { destroyQueue.Add(new KeyValuePair<Object, float>(obj, time)); }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            GameObject go = obj as GameObject;
            if (go == null)
            {
                Component c = (Component)obj;
                if (c is Transform) { DestroyNow(c.gameObject); return; }
                Behaviour b = c as Behaviour;
                if (b != null) Teardown(b);
                c.gameObject.components.Remove(c);
                c.destroyed = true;
                return;
            }
            List<Transform> tree = new List<Transform>(go.transform.SelfAndDescendants());
            foreach (Transform t in tree)
                foreach (Component c in t.gameObject.components.ToArray())
                    if (c is Behaviour) Teardown((Behaviour)c);
            if (go.transform.parentInternal != null) go.transform.SetParentKeepLocal(null);
            roots.Remove(go);
            MarkDestroyed(go);
        }

        static void Teardown(Behaviour b)
        {
            if (b.live) { b.live = false; if (b is MonoBehaviour) CallMethod(b, "OnDisable", null); }
            if (b is MonoBehaviour)
            {
                StopCoroutines((MonoBehaviour)b, x => true);
                invokes.RemoveAll(i => i.owner == b);
                if (b.awoken) CallMethod(b, "OnDestroy", null);
            }
        }

        static void MarkDestroyed(GameObject go)
        {
            foreach (Transform t in go.transform.SelfAndDescendants())
            {
                foreach (Component c in t.gameObject.components) c.destroyed = true;
                t.gameObject.destroyed = true;
            }
        }

        static void EndOfFrame()
        {
            if (destroyQueue.Count > 0)
            {
                List<KeyValuePair<Object, float>> due = destroyQueue.FindAll(p => p.Value <= Time.time);
                destroyQueue.RemoveAll(p => p.Value <= Time.time);
                foreach (KeyValuePair<Object, float> p in due) DestroyNow(p.Key);
            }
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                foreach (GameObject go in roots.ToArray())
                    if (!go.keepOnLoad) DestroyNow(go);
                loadedLevel = sceneOrder.IndexOf(name);
                using (Deferred()) scenes[name]();
            }
        }

        // ---------------------------------------------------------------- messages

        static readonly Dictionary<Type, Dictionary<string, MethodInfo[]>> methodCache = new Dictionary<Type, Dictionary<string, MethodInfo[]>>();
        static readonly object missing = new object();

        static MethodInfo[] Methods(Type type, string name)
        {
            Dictionary<string, MethodInfo[]> byName;
            if (!methodCache.TryGetValue(type, out byName)) methodCache[type] = byName = new Dictionary<string, MethodInfo[]>();
            MethodInfo[] found;
            if (byName.TryGetValue(name, out found)) return found;
            // Unity calls the most derived declaration of a message method, private ones included.
            found = new MethodInfo[0];
            for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
            {
                List<MethodInfo> ms = new List<MethodInfo>();
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && !m.IsGenericMethod && m.GetParameters().Length <= 1) ms.Add(m);
                if (ms.Count > 0) { found = ms.ToArray(); break; }
            }
            return byName[name] = found;
        }

        /// <summary>Calls a message method by name and returns its result (null when it has none).</summary>
        internal static object CallMethod(Component target, string name, object arg)
        {
            object result;
            TryCall(target, name, arg, out result);
            return result;
        }

        static bool TryCall(Component target, string name, object arg, out object result)
        {
            result = null;
            MethodInfo[] ms = Methods(target.GetType(), name);
            if (ms.Length == 0) return false;
            MethodInfo pick = null;
            foreach (MethodInfo m in ms)
            {
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length == 1 && (arg == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(arg))) { pick = m; break; }
                if (ps.Length == 0 && pick == null) pick = m;
            }
            if (pick == null) return false;
            try
            {
                result = pick.Invoke(target, pick.GetParameters().Length == 1 ? new object[] { arg } : null);
            }
            catch (TargetInvocationException e) { Report(e.InnerException); }
            return true;
        }

        internal static void Report(Exception e)
        {
            errors.Add(e);
            Debug.LogException(e);
        }

        /// <summary>SendMessage: every behaviour on an active object that has the method gets it.</summary>
        internal static bool SendMessage(GameObject go, string name, object arg)
        {
            if (!go.activeInHierarchy) return false;
            bool any = false;
            foreach (Component c in go.components.ToArray())
            {
                object ignored;
                if (c is MonoBehaviour && !c.destroyed) any |= TryCall(c, name, arg, out ignored);
            }
            return any;
        }

        // ---------------------------------------------------------------- coroutines and Invoke

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            Coroutine c = new Coroutine { owner = owner, methodName = methodName };
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                c.done = true;
                return c;
            }
            c.stack.Push(routine);
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> which)
        {
            foreach (Coroutine c in coroutines)
                if (c.owner == (object)owner && !c.done && which(c)) c.done = true;
        }

        static void Advance(Coroutine c)
        {
            while (!c.done)
            {
                IEnumerator top = c.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Report(e); c.done = true; return; }
                if (c.done) return;
                if (!more)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0) { c.done = true; return; }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator) { c.stack.Push((IEnumerator)y); continue; }
                c.waitFor = y as Coroutine;
                WaitForSeconds w = y as WaitForSeconds;
                c.resumeTime = w != null ? Time.time + w.seconds : float.NegativeInfinity;
                c.resumeFrame = Time.frameCount + 1;
                return;
            }
        }

        static void RunCoroutines()
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done || c.owner.destroyed) { c.done = true; continue; }
                if (Time.frameCount < c.resumeFrame || Time.time < c.resumeTime) continue;
                if (c.waitFor != null && !c.waitFor.done) continue;
                Advance(c);
            }
            coroutines.RemoveAll(c => c.done);
        }

        static void RunInvokes()
        {
            foreach (Invocation i in invokes.ToArray())
            {
                if (i.time > Time.time || !invokes.Contains(i)) continue;
                invokes.Remove(i);
                if (!i.owner.destroyed) CallMethod(i.owner, i.method, null);
            }
        }

        // ---------------------------------------------------------------- Instantiate

        /// <summary>Copies a prefab or scene object: a fresh "(Clone)" whose serialized fields are copied,
        /// references inside the copied tree pointing at the copies, as Unity's Instantiate does.</summary>
        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            if (!original) return null;
            if (!(original is GameObject) && !(original is Component)) return original;
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy;
            using (Deferred())
            {
                copy = CloneTree(source, null, map);
                copy.name = source.name + "(Clone)";
                foreach (KeyValuePair<Object, Object> p in new List<KeyValuePair<Object, Object>>(map))
                    if (p.Key is Component && !(p.Key is Transform)) CopyFields(p.Key, p.Value, map);
                if (position.HasValue) copy.transform.position = position.Value;
                if (rotation.HasValue) copy.transform.rotation = rotation.Value;
                deferred.Add(copy);
            }
            return original is GameObject ? copy : map[original];
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name);
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.tag = source.tag;
            copy.layer = source.layer;
            if (!source.activeSelf) copy.SetActive(false);
            Transform st = source.transform, ct = copy.transform;
            if (parent != null) ct.SetParentKeepLocal(parent);
            ct.localPosition = st.localPosition;
            ct.localRotation = st.localRotation;
            ct.localScale = st.localScale;
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.Attach(cc);
                map[c] = cc;
            }
            for (int i = 0; i < st.childCount; i++) CloneTree(st.GetChild(i).gameObject, ct, map);
            return copy;
        }

        static bool Serialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsLiteral || f.IsInitOnly || f.IsNotSerialized) return false;
            if (typeof(Delegate).IsAssignableFrom(f.FieldType)) return false;
            return f.IsPublic || f.IsDefined(typeof(SerializeField), true) || f.DeclaringType.Assembly == typeof(Engine).Assembly;
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != null && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!Serialized(f)) continue;
                    object v = CopyValue(f.GetValue(from), map, 0);
                    if (v != missing) f.SetValue(to, v);
                }
        }

        static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
        {
            if (v == null) return null;
            Object o = v as Object;
            if (!ReferenceEquals(o, null)) { Object c; return map.TryGetValue(o, out c) ? c : o; }
            Type type = v.GetType();
            if (type.IsValueType || v is string) return v;
            if (depth > 8 || v is Delegate) return missing;
            Array a = v as Array;
            if (a != null)
            {
                Array copy = Array.CreateInstance(type.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++)
                {
                    object e = CopyValue(a.GetValue(i), map, depth + 1);
                    if (e != missing) copy.SetValue(e, i);
                }
                return copy;
            }
            IList list = v as IList;
            if (list != null && type.IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(type);
                foreach (object e in list) { object ce = CopyValue(e, map, depth + 1); copy.Add(ce == missing ? null : ce); }
                return copy;
            }
            if (!type.IsSerializable) return missing;
            object clone = RuntimeHelpers.GetUninitializedObject(type);
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object fv = CopyValue(f.GetValue(v), map, depth + 1);
                    f.SetValue(clone, fv == missing ? null : fv);
                }
            return clone;
        }
    }
}
