// Stand-in for the Unity engine's player loop (engine not available here): the host calls that the example and the tests use to
// run frames and hand in input, and the world of objects, coroutines, timers and messages that the frames drive.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static partial class Host
    {
        static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(Object obj, float at)> pendingDestroy = new List<(Object, float)>();
        static readonly List<(MonoBehaviour owner, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        static Vector2? guiClick, guiClickNow;

        public static readonly List<string> Log = new List<string>();
        public static float FrameTime = 1f / 30;
        public static RuntimePlatform Platform = RuntimePlatform.WindowsEditor;
        public static bool QuitRequested;
        public static readonly List<string> OpenedUrls = new List<string>();
        public static int LoadFrames = 3;
        public static event Action OnReset;

        // A fresh world: no objects, time 0, no scenes, resources, saved prefs or log.
        public static void Reset()
        {
            foreach (GameObject g in roots.ToArray()) Forget(g);
            roots.Clear();
            coroutines.Clear();
            pendingDestroy.Clear();
            invokes.Clear();
            scenes.Clear();
            resources.Clear();
            loads.Clear();
            Log.Clear();
            OpenedUrls.Clear();
            guiClick = guiClickNow = null;
            QuitRequested = false;
            Platform = RuntimePlatform.WindowsEditor;
            FrameTime = 1f / 30;
            Time.ResetClock();
            Screen.width = 1280;
            Screen.height = 720;
            Screen.dpi = 160;
            Application.loadedLevelName = "";
            PlayerPrefs.DeleteAll();
            OnReset?.Invoke();
        }

        static void Forget(GameObject g)
        {
            g.destroyed = true;
            foreach (Component c in g.components) c.destroyed = true;
            foreach (Transform t in g.transform.Children()) Forget(t.gameObject);
        }

        public static void RegisterScene(string name, Action build) { scenes[name] = build; }

        // An asset under its Resources path; a GameObject becomes a prefab outside the scene.
        public static void RegisterResource(string path, Object asset)
        {
            if (asset is GameObject g && !g.asset)
            {
                g.Activate(false);
                RemoveRoot(g);
                foreach (Transform t in g.GetComponentsInChildren<Transform>(true)) t.gameObject.asset = true;
            }
            resources[path] = asset;
        }

        public static void ClickGUI(float x, float y) { guiClick = new Vector2(x, y); }
        internal static bool GUIClicked(Rect r) { return guiClickNow.HasValue && r.Contains(guiClickNow.Value); }

        public static void MouseUp(GameObject go) { go.SendMessage("OnMouseUp", null, SendMessageOptions.DontRequireReceiver); }
        public static void Pause(bool paused) { Broadcast("OnApplicationPause", paused); }
        public static void Focus(bool focused) { Broadcast("OnApplicationFocus", focused); }
        public static void Quit() { Broadcast("OnApplicationQuit", null); }

        public static void RunFrames(int count) { for (int i = 0; i < count; i++) Frame(); }
        public static void RunSeconds(float seconds)
        {
            for (float t = 0; t < seconds - 1e-5f; t += FrameTime) Frame();
        }

        public static void Frame()
        {
            Time.Advance(FrameTime);
            foreach (Behaviour b in LiveBehaviours().Where(b => !b.started).ToList())
            {
                if (!b.enabled || !b.gameObject.activeInHierarchy || b.destroyed) continue;
                b.started = true;
                CallOrStart(b, "Start", null);
            }
            // Fixed steps catch up on all elapsed time with no limit in this stub, so a large
            // FrameTime runs many FixedUpdate calls in one frame; Unity caps the time one frame
            // may feed to fixed steps (Time.maximumDeltaTime).
            while (Time.fixedTime + Time.fixedDeltaTime <= Time.time + 1e-5f && Time.timeScale > 0)
            {
                Time.StepFixed();
                SendToStarted("FixedUpdate");
                Resume(1);
            }
            SendToStarted("Update");
            foreach (AsyncOperation op in loads.ToList()) op.Step();
            Resume(0);
            foreach (var inv in invokes.Where(i => i.at <= Time.time + 1e-5f).ToList())
            {
                invokes.Remove(inv);
                if (inv.owner != null) Invoke(inv.owner, inv.method, null);
            }
            SendToStarted("LateUpdate");
            foreach (Camera cam in LiveBehaviours().OfType<Camera>().Where(c => c.isActiveAndEnabled).OrderBy(c => c.depth).ToList())
            {
                foreach (Component c in cam.gameObject.components.ToList()) Call(c, "OnPreRender");
                foreach (Component c in cam.gameObject.components.ToList()) CallOrStart(c, "OnPostRender", null);
            }
            guiClickNow = guiClick;
            guiClick = null;
            ClearDrawn();
            // OnGUI runs once per frame in this stub, in a single pass that carries any pending
            // click; Unity calls OnGUI several times per frame, once for each GUI event such as
            // layout, repaint and input.
            foreach (Behaviour b in LiveBehaviours().ToList()) if (b.isActiveAndEnabled) Call(b, "OnGUI");
            guiClickNow = null;
            Resume(2);
            // Destruction waits until after OnGUI and the end-of-frame coroutines in this stub, so
            // Destroy(obj) with no delay takes effect at the end of the same frame; Unity destroys
            // the object after the current Update loop but before rendering.
            foreach (var d in pendingDestroy.Where(d => d.at <= Time.time + 1e-5f).ToList())
            {
                pendingDestroy.Remove(d);
                DestroyNow(d.obj);
            }
            foreach (AsyncOperation op in loads.ToList()) op.Finish();
        }

        internal static IEnumerable<GameObject> SceneObjects()
        {
            foreach (GameObject r in roots.ToList())
                foreach (Transform t in r.GetComponentsInChildren<Transform>(true)) yield return t.gameObject;
        }

        static IEnumerable<Behaviour> LiveBehaviours()
        {
            return SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Behaviour>().ToList());
        }

        internal static void AddRoot(GameObject g) { if (!g.asset && !roots.Contains(g)) roots.Add(g); }
        internal static void RemoveRoot(GameObject g) { roots.Remove(g); }

        // The per-frame messages go only to started behaviours that are enabled on active objects.
        static void SendToStarted(string message)
        {
            foreach (Behaviour b in LiveBehaviours().ToList()) if (b.started && b.isActiveAndEnabled) Call(b, message);
        }

        static void Broadcast(string message, object arg)
        {
            foreach (Behaviour b in LiveBehaviours().ToList()) if (b.isActiveAndEnabled) CallOrStart(b, message, arg);
        }

        // A non-additive load destroys what isn't kept by DontDestroyOnLoad, then builds the scene.
        internal static void LoadScene(string name, bool additive)
        {
            Action build;
            if (!scenes.TryGetValue(name, out build))
            {
                Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            if (!additive)
            {
                foreach (GameObject g in roots.Where(r => !r.keepOnLoad).ToList()) DestroyNow(g);
                Application.loadedLevelName = name;
            }
            build();
        }

        internal static void DestroyLater(Object obj, float delay)
        {
            pendingDestroy.Add((obj, Time.time + delay));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject g)
            {
                foreach (Transform child in g.transform.Children()) DestroyNow(child.gameObject);
                foreach (Component c in g.components.ToList()) DestroyComponent(c);
                g.destroyed = true;
                g.transform.Detach();
                RemoveRoot(g);
            }
            else if (obj is Transform t) DestroyNow(t.gameObject);
            else if (obj is Component c)
            {
                DestroyComponent(c);
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c.gameObject.activeInHierarchy) c.Sleep();
            if (c.awoken) Call(c, "OnDestroy");
            c.destroyed = true;
            if (c is MonoBehaviour m) StopCoroutines(m, r => true);
        }

        // Message methods are found by name on the runtime type, private and base-class ones included.
        static MethodInfo Method(Type type, string name)
        {
            MethodInfo m;
            if (methods.TryGetValue((type, name), out m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderByDescending(x => x.GetParameters().Length).FirstOrDefault();
            return methods[(type, name)] = m;
        }

        internal static object Invoke(Component target, string name, object arg)
        {
            MethodInfo m = Method(target.GetType(), name);
            if (m == null) return null;
            try
            {
                return m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        internal static bool Call(Component target, string name, object arg = null)
        {
            if (Method(target.GetType(), name) == null) return false;
            CallOrStart(target, name, arg);
            return true;
        }

        static void CallOrStart(Component target, string name, object arg)
        {
            if (target.destroyed) return;
            var routine = Invoke(target, name, arg) as IEnumerator;
            if (routine != null && target is MonoBehaviour m) StartCoroutine(m, routine, null);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            var c = new Coroutine { owner = owner, routine = routine, methodName = name };
            c.stack.Push(routine);
            coroutines.Add(c);
            Step(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (Coroutine c in coroutines.Where(c => c.owner == (object)owner && which(c)).ToList()) Finish(c);
        }

        // Phase 0 is after Update, 1 after each fixed step, 2 at the end of the frame.
        static bool Due(Coroutine c, int phase)
        {
            object w = c.waitingOn;
            if (w is WaitForFixedUpdate) return phase == 1;
            if (w is WaitForEndOfFrame) return phase == 2;
            if (phase != 0 || c.yieldFrame == Time.frameCount) return false;
            if (w is WaitForSeconds) return Time.time + 1e-5f >= c.resumeAt;
            if (w is Coroutine k) return k.done;
            if (w is CustomYieldInstruction y) return !y.keepWaiting;
            return true;
        }

        static void Resume(int phase)
        {
            foreach (Coroutine c in coroutines.ToList()) if (!c.done && Due(c, phase)) Step(c);
        }

        // Runs a coroutine to its next yield; a yielded IEnumerator runs nested.
        static void Step(Coroutine c)
        {
            while (!c.done)
            {
                if (c.owner.destroyed) { Finish(c); return; }
                IEnumerator top = c.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); Finish(c); return; }
                if (!more)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0) { Finish(c); return; }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested && !(y is CustomYieldInstruction)) { c.stack.Push(nested); continue; }
                c.waitingOn = y;
                c.yieldFrame = Time.frameCount;
                if (y is WaitForSeconds w) c.resumeAt = Time.time + w.seconds;
                return;
            }
        }

        static void Finish(Coroutine c)
        {
            c.done = true;
            coroutines.Remove(c);
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float delay)
        {
            invokes.Add((owner, method, Time.time + delay));
        }
    }
}
