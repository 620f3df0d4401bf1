// Stand-in for the Unity engine: the player loop (EngineHost) - frames, lifecycle messages, coroutines, Invoke,
// Destroy, scenes, resources and pointer input, driven by the host program.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal const int ASSET = -1, DDOL = -2;
        /// <summary>Length of one frame (Step) in seconds.</summary>
        public static float FixedDeltaTime = 1f / 30f;

        static readonly Dictionary<string, Action> scene_builds = new Dictionary<string, Action>();
        static readonly Dictionary<string, Func<Object>> resource_builds = new Dictionary<string, Func<Object>>();
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        static readonly List<Transform> roots = new List<Transform>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<invoke_item> invokes = new List<invoke_item>();
        static readonly List<KeyValuePair<Object, float>> destroy_queue = new List<KeyValuePair<Object, float>>();
        static int asset_depth, handle, yield_serial;
        static bool building;
        static string pending_scene;
        static AsyncOperation pending_op;
        internal static string scene_name = "";

        class invoke_item { public MonoBehaviour owner; public MethodInfo method; public float due; }

        // ---------- registries and host control ----------
        public static void RegisterScene(string name, Action build) => scene_builds[name] = build;
        public static void RegisterResource(string path, Func<Object> build) => resource_builds[path] = build;

        /// <summary>Destroys everything (scene and DontDestroyOnLoad), clears time and queues, reloads PlayerPrefs; registries stay.</summary>
        public static void Reset()
        {
            foreach (Transform r in roots.ToArray()) destroy_now(r.gameObject);
            foreach (Object a in assets.Values) a.destroyed = true;
            roots.Clear(); coroutines.Clear(); invokes.Clear(); destroy_queue.Clear(); assets.Clear();
            pending_scene = null; pending_op = null; building = false; asset_depth = 0;
            scene_name = "";
            Time.reset();
            Physics2D.contacts.Clear();
            PlayerPrefs.load();
        }

        public static void LoadFirstScene(string name) => load_now(name);

        /// <summary>Runs one frame of FixedDeltaTime.</summary>
        public static void Step()
        {
            Time.advance(FixedDeltaTime);
            flush_destroys();
            List<GameObject> active = Roots().SelectMany(r => r.tree(false)).ToList();
            List<MonoBehaviour> all = active.SelectMany(g => g.comps.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour b in all)
                if (!b.started && b.awoken && b.isActiveAndEnabled) { b.started = true; send(b, "Start"); }
            if (Time.timeScale > 0) Physics2D.step(Time.deltaTime, active);
            // Only Start and Update are sent in a frame; this host never sends FixedUpdate or
            // LateUpdate, which Unity also calls on scripts that define them.
            foreach (MonoBehaviour b in all) if (b.started && b.isActiveAndEnabled) send(b, "Update");
            run_coroutines(false);
            run_invokes();
            run_coroutines(true);
            flush_destroys();
            if (pending_scene != null)
            {
                string n = pending_scene; AsyncOperation op = pending_op;
                pending_scene = null; pending_op = null;
                load_now(n);
                if (op != null) op.isDone = true;
            }
        }

        public static void Run(float seconds) { for (int i = (int)Math.Ceiling(seconds / FixedDeltaTime - 1e-3); i > 0; i--) Step(); }

        /// <summary>Live root objects in draw order: the active scene's roots, then DontDestroyOnLoad roots, by Canvas sortingOrder.</summary>
        public static List<GameObject> Roots() =>
            roots.Where(t => t.gameObject.scene_handle != DDOL).Concat(roots.Where(t => t.gameObject.scene_handle == DDOL))
                 .Select(t => t.gameObject).Where(g => !g.destroyed).OrderBy(g => g.GetComponent<Canvas>()?.sortingOrder ?? 0).ToList();

        // ---------- pointer input ----------
        public static void PointerClick(GameObject go) => execute<IPointerClickHandler>(handler<IPointerClickHandler>(go), h => h.OnPointerClick(pointer(go)));
        /// <summary>
        /// The caller names the target object, while Unity picks it by raycasting the pointer
        /// position, so this host checks no raycast target, blocking UI or press-and-release
        /// pairing for these events.
        /// </summary>
        public static void PointerDown(GameObject go) => execute<IPointerDownHandler>(handler<IPointerDownHandler>(go), h => h.OnPointerDown(pointer(go)));
        public static void PointerUp(GameObject go) => execute<IPointerUpHandler>(handler<IPointerUpHandler>(go), h => h.OnPointerUp(pointer(go)));
        /// <summary>Begin drag, one drag step of dx pixels, end drag, sent to the drag handler found from go upwards.</summary>
        public static void Drag(GameObject go, float dx)
        {
            GameObject target = handler<IDragHandler>(go) ?? handler<IBeginDragHandler>(go) ?? handler<IEndDragHandler>(go);
            PointerEventData d = pointer(go);
            execute<IBeginDragHandler>(target, h => h.OnBeginDrag(d));
            d.delta = new Vector2(dx, 0); d.position += d.delta;
            execute<IDragHandler>(target, h => h.OnDrag(d));
            execute<IEndDragHandler>(target, h => h.OnEndDrag(d));
        }
        static PointerEventData pointer(GameObject go)
        {
            Vector3 p = go.transform.position;
            if (!(go.transform is RectTransform) && Camera.main != null) p = Camera.main.WorldToScreenPoint(p);
            return new PointerEventData(EventSystem.current) { position = p };
        }
        static bool valid_handler<T>(Component c) => c is T && !c.destroyed && (!(c is Behaviour b) || b.isActiveAndEnabled);
        static GameObject handler<T>(GameObject go)
        {
            for (Transform t = go.transform; t != null; t = t.m_Parent)
                if (t.gameObject.comps.Any(valid_handler<T>)) return t.gameObject;
            return null;
        }
        static void execute<T>(GameObject target, Action<T> f)
        {
            if (target == null) return;
            foreach (Component c in target.comps.ToArray())
                if (valid_handler<T>(c)) { try { f((T)(object)c); } catch (Exception e) { Debug.LogException(e); } }
        }

        // ---------- object bookkeeping ----------
        internal static bool can_live(GameObject g) => !building && asset_depth == 0 && !g.destroyed && g.transform.root.gameObject.scene_handle != ASSET;
        internal static IEnumerable<GameObject> all_objects() => Roots().SelectMany(g => g.tree(true));
        internal static List<Transform> root_transforms(Transform t) => t.gameObject.scene_handle == ASSET ? null : roots;

        internal static void created(GameObject g)
        {
            g.scene_handle = asset_depth > 0 ? ASSET : handle;
            if (g.scene_handle != ASSET) roots.Add(g.transform);
        }
        internal static void component_added(Component c)
        {
            if (c is MonoBehaviour b && can_live(c.gameObject) && c.gameObject.activeInHierarchy) wake(b);
        }
        internal static void active_changed(GameObject g, bool before)
        {
            if (!can_live(g)) return;
            bool after = g.activeInHierarchy;
            if (after && !before) activate(g);
            else if (before && !after) deactivate(g);
        }
        internal static void enabled_changed(Behaviour b)
        {
            if (!(b is MonoBehaviour m) || !m.awoken || !can_live(b.gameObject) || !b.gameObject.activeInHierarchy) return;
            if (m.m_Enabled && !m.enable_called) { m.enable_called = true; send(m, "OnEnable"); }
            else if (!m.m_Enabled && m.enable_called) { m.enable_called = false; send(m, "OnDisable"); }
        }
        internal static void reparent(Transform t, Transform p)
        {
            GameObject g = t.gameObject;
            bool before = can_live(g) && g.activeInHierarchy;
            int old_scene = t.root.gameObject.scene_handle;
            if (t.m_Parent != null) t.m_Parent.children.Remove(t); else roots.Remove(t);
            t.m_Parent = p;
            if (p != null) p.children.Add(t);
            else { g.scene_handle = old_scene; if (old_scene != ASSET) roots.Add(t); }
            bool after = can_live(g) && g.activeInHierarchy;
            if (after && !before) activate(g);
            else if (before && !after) deactivate(g);
        }
        internal static void dont_destroy(Object target)
        {
            GameObject g = target as GameObject ?? (target as Component)?.gameObject;
            if (g == null || g.scene_handle == ASSET) return;
            if (g.transform.m_Parent != null) { Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects."); return; }
            g.scene_handle = DDOL;
        }

        // ---------- lifecycle ----------
        static void wake(MonoBehaviour b)
        {
            if (!b.awoken) { b.awoken = true; send(b, "Awake"); }
            if (b.m_Enabled && !b.enable_called && !b.destroyed && b.gameObject.activeInHierarchy) { b.enable_called = true; send(b, "OnEnable"); }
        }
        /// <summary>Awake (first time) and OnEnable per component, in hierarchy order; stops when the object is deactivated meanwhile.</summary>
        static void activate(GameObject g)
        {
            foreach (Component c in g.comps.ToArray())
            {
                if (!g.activeInHierarchy) return;
                if (c is MonoBehaviour b && !b.destroyed) wake(b);
            }
            foreach (Transform t in g.transform.children.ToArray())
                if (g.activeInHierarchy && t.gameObject.activeSelf && t.m_Parent == g.transform) activate(t.gameObject);
        }
        static void deactivate(GameObject g)
        {
            foreach (Component c in g.comps.ToArray())
                if (c is MonoBehaviour b)
                {
                    stop_coroutines(b);
                    if (b.enable_called) { b.enable_called = false; send(b, "OnDisable"); }
                }
            foreach (Transform t in g.transform.children.ToArray()) if (t.gameObject.activeSelf) deactivate(t.gameObject);
        }
        // ---------- destroy ----------
        internal static void destroy_later(Object o, float t) => destroy_queue.Add(new KeyValuePair<Object, float>(o, Time.time + t));
        static void flush_destroys()
        {
            foreach (var e in destroy_queue.ToArray())
                if (e.Value <= Time.time + 1e-4f) { destroy_queue.Remove(e); destroy_now(e.Key); }
        }
        internal static void destroy_now(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject g)
            {
                bool live = can_live(g);
                if (live && g.activeInHierarchy) deactivate(g);
                List<GameObject> all = g.tree(true).ToList();
                if (live)
                    foreach (GameObject x in all)
                        foreach (Component c in x.comps.ToArray()) if (c is MonoBehaviour b && b.awoken && !b.destroyed) send(b, "OnDestroy");
                Transform t = g.transform;
                if (t.m_Parent != null) t.m_Parent.children.Remove(t); else roots.Remove(t);
                foreach (GameObject x in all)
                {
                    x.destroyed = true;
                    foreach (Component c in x.comps) { c.destroyed = true; if (c is MonoBehaviour b) forget(b); }
                }
            }
            else if (o is Transform) Debug.LogError("Can't destroy Transform component of '" + o.name + "'. If you want to destroy the game object, please call 'Destroy' on the game object instead.");
            else if (o is Component c)
            {
                if (c is MonoBehaviour b && can_live(c.gameObject))
                {
                    if (b.enable_called) { b.enable_called = false; send(b, "OnDisable"); }
                    if (b.awoken) send(b, "OnDestroy");
                }
                c.gameObject.comps.Remove(c);
                c.destroyed = true;
                if (c is MonoBehaviour mb) forget(mb);
            }
            else o.destroyed = true;
        }
        static void forget(MonoBehaviour b) { stop_coroutines(b); invokes.RemoveAll(i => i.owner == b); }

        // ---------- messages ----------
        static readonly Dictionary<(Type, string, int), MethodInfo> method_cache = new Dictionary<(Type, string, int), MethodInfo>();
        /// <summary>Instance method by name and argument count, private ones included, searched from the type up to MonoBehaviour.</summary>
        internal static MethodInfo find_method(Type type, string name, int argc)
        {
            if (method_cache.TryGetValue((type, name, argc), out MethodInfo m)) return m;
            for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                     .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == argc);
            return method_cache[(type, name, argc)] = m;
        }
        internal static void send(MonoBehaviour b, string message, object arg = null)
        {
            MethodInfo m = find_method(b.GetType(), message, arg == null ? 0 : 1);
            if (m != null) call(b, m, arg == null ? null : new[] { arg });
        }
        static void call(MonoBehaviour b, MethodInfo m, object[] args)
        {
            try
            {
                // Any message or Invoke target that returns an IEnumerator is started as a
                // coroutine here, while Unity does this for Start but reports an Update that
                // returns IEnumerator as a script error.
                if (m.Invoke(b, args) is IEnumerator e && m.ReturnType == typeof(IEnumerator)) b.StartCoroutine(e);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        // ---------- coroutines ----------
        internal static Coroutine start_coroutine(MonoBehaviour b, IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (!b.gameObject.activeInHierarchy || b.destroyed)
            {
                Debug.LogError($"Coroutine couldn't be started because the the game object '{b.name}' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = b };
            co.stack.Push(routine);
            coroutines.Add(co);
            advance(co);
            return co;
        }
        static void advance(Coroutine co)
        {
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); co.done = true; return; }
                if (co.done) return;
                if (!moved) { co.stack.Pop(); if (co.stack.Count == 0) co.done = true; continue; }
                object y = top.Current;
                if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
                co.wait = y; co.frame = Time.frameCount; co.serial = ++yield_serial;
                if (y is WaitForSeconds w) co.until = Time.time + w.m_Seconds;
                return;
            }
        }
        static bool ready(Coroutine co)
        {
            if (Time.frameCount <= co.frame) return false;
            switch (co.wait)
            {
                case WaitForSeconds _: return Time.time + 1e-4f >= co.until;
                case Coroutine c: return c.done;
                case AsyncOperation op: return op.isDone;
                default: return true;
            }
        }
        static void run_coroutines(bool end_of_frame)
        {
            int serial = yield_serial;
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done) continue;
                if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { co.done = true; continue; }
                bool eof = co.wait is WaitForEndOfFrame;
                if (end_of_frame ? eof && co.serial <= serial : !eof && ready(co)) advance(co);
            }
            coroutines.RemoveAll(c => c.done);
        }
        static void stop_coroutines(MonoBehaviour b)
        {
            foreach (Coroutine co in coroutines) if (co.owner == b) co.done = true;
        }

        // ---------- Invoke ----------
        internal static void invoke(MonoBehaviour b, string name, float time)
        {
            MethodInfo m = find_method(b.GetType(), name, 0);
            if (m == null) { Debug.LogError($"Trying to Invoke method: {b.GetType().Name}.{name} couldn't be called."); return; }
            invokes.Add(new invoke_item { owner = b, method = m, due = Time.time + time });
        }
        static void run_invokes()
        {
            foreach (invoke_item i in invokes.ToArray())
            {
                if (!invokes.Contains(i) || i.due > Time.time + 1e-4f) continue;
                invokes.Remove(i);
                call(i.owner, i.method, null);
            }
        }

        // ---------- instantiate ----------
        internal static Object instantiate(Object original, Transform parent)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            if (src == null) { Object o = original.clone_plain(); o.name = original.name + "(Clone)"; return o; }
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = Serialization.clone_tree(src, map);
            copy.name = src.name + "(Clone)";
            Transform ct = copy.transform;
            Vector3 wpos = src.transform.position;
            Quaternion wrot = src.transform.rotation;
            copy.scene_handle = asset_depth > 0 ? ASSET : handle;
            if (parent != null) { ct.m_Parent = parent; parent.children.Add(ct); }
            else if (copy.scene_handle != ASSET) roots.Add(ct);
            if (parent == null) { ct.position = wpos; ct.rotation = wrot; }
            if (can_live(copy) && copy.activeInHierarchy) activate(copy);
            return original is GameObject ? copy : map[original];
        }

        // ---------- scenes and resources ----------
        internal static bool has_scene(string name) => scene_builds.ContainsKey(name);
        internal static void request_load(string name, AsyncOperation op) { pending_scene = name; pending_op = op; }
        static void load_now(string name)
        {
            if (!has_scene(name)) { Debug.LogError($"Scene '{name}' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded."); return; }
            foreach (Transform r in roots.ToArray()) if (r.gameObject.scene_handle != DDOL) destroy_now(r.gameObject);
            handle++;
            scene_name = name;
            var before = new HashSet<Transform>(roots);
            building = true;
            try { scene_builds[name](); }
            catch (Exception e) { Debug.LogException(e); }
            finally { building = false; }
            List<GameObject> fresh = roots.Where(t => !before.Contains(t)).Select(t => t.gameObject).ToList();
            foreach (GameObject g in fresh) Serialization.fill_tree(g);
            foreach (GameObject g in fresh) if (!g.destroyed && g.activeSelf && g.transform.m_Parent == null) activate(g);
        }
        internal static Object load_resource(string path)
        {
            if (assets.TryGetValue(path, out Object a)) return a;
            if (!resource_builds.TryGetValue(path, out Func<Object> build)) return null;
            asset_depth++;
            try { a = build(); }
            finally { asset_depth--; }
            if (a is GameObject g) Serialization.fill_tree(g);
            return assets[path] = a;
        }
    }
}
