// Stand-in for Unity's player loop: the host API (scenes, prefabs, frames) and the message dispatch that Unity does natively.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1f / 60f;

        static readonly List<GameObject> objects = new List<GameObject>();          // live scene objects, creation order
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>(); // their scripts
        static readonly List<GameObject> pendingObjects = new List<GameObject>();
        static readonly List<KeyValuePair<Object, double>> destroyQueue = new List<KeyValuePair<Object, double>>();
        static readonly Dictionary<string, Func<GameObject>> prefabBuilders = new Dictionary<string, Func<GameObject>>(StringComparer.OrdinalIgnoreCase);
        static readonly Dictionary<string, GameObject> prefabCache = new Dictionary<string, GameObject>(StringComparer.OrdinalIgnoreCase);
        static int deferDepth;
        internal static int assetDepth;

        /// <summary>Exceptions thrown by scripts during messages and coroutines (Unity logs them and goes on).</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();

        public static event Action OnReset;
        public static event Action OnFrameUpdate;
        public static bool QuitRequested { get; internal set; }

        // ---- registration ----
        public static void RegisterScene(string name, Action build) { SceneManager.Register(name, build); }

        public static void RegisterPrefab(string path, Func<GameObject> build)
        {
            prefabBuilders[path] = build;
            prefabCache.Remove(path);
        }

        internal static GameObject LoadPrefab(string path)
        {
            GameObject go;
            if (prefabCache.TryGetValue(path, out go) && go) return go;
            Func<GameObject> build;
            if (!prefabBuilders.TryGetValue(path, out build)) return null;
            assetDepth++;
            try
            {
                go = build();
            }
            finally
            {
                assetDepth--;
            }
            if (go != null) prefabCache[path] = go;
            return go;
        }

        /// <summary>Runs the action with Awake/OnEnable deferred until it returns, as a scene builder does.</summary>
        public static void Build(Action build)
        {
            BeginDefer();
            try
            {
                build();
            }
            finally
            {
                EndDefer();
            }
        }

        /// <summary>Runs the action with every object it creates made an asset (no messages), as a prefab builder does.</summary>
        public static T BuildAsset<T>(Func<T> build)
        {
            assetDepth++;
            try
            {
                return build();
            }
            finally
            {
                assetDepth--;
            }
        }

        public static void Reset()
        {
            foreach (var go in objects) MarkDestroyed(go);
            objects.Clear();
            behaviours.Clear();
            pendingObjects.Clear();
            destroyQueue.Clear();
            foreach (var go in prefabCache.Values) if (!ReferenceEquals(go, null)) MarkDestroyed(go);
            prefabCache.Clear();
            deferDepth = 0;
            assetDepth = 0;
            Exceptions.Clear();
            QuitRequested = false;
            Coroutines.Clear();
            Invokes.Clear();
            Time.Reset();
            Input.Reset();
            SceneManager.Reset();
            Random.InitState(0);
            Screen.Reset();
            Application.ResetSettings();
            Cursor.visible = true;
            Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
            PlayerPrefs.Reload();
            Resources.ClearCache();
            if (OnReset != null) OnReset();
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            foreach (var c in go.components) c.destroyed = true;
        }

        // ---- frames ----
        public static void Run(float seconds)
        {
            // Seconds become a fixed count of FrameTime-long frames. For example, 1 second gives
            // ceil(60 - 0.0001) = 60 frames, and the 1e-4 stops float rounding from adding a 61st.
            // Unity instead runs frames that each last as long as real time takes.
            int frames = (int)Math.Ceiling(seconds / FrameTime - 1e-4);
            for (int i = 0; i < frames && !QuitRequested; i++) Step();
        }

        public static void Step()
        {
            Time.BeginFrame();
            Input.BeginFrame(Time.frameCount);
            SceneManager.ProcessLoads();

            // fixed steps
            while (Time.fixedTimeD + Time.fixedDeltaTime <= Time.timeD + 1e-6)
            {
                Time.fixedTimeD += Time.fixedDeltaTime;
                Time.inFixedStep = true;
                try
                {
                    foreach (var b in Snapshot()) if (b.started && Ready(b)) Messages.Call(b, "FixedUpdate");
                }
                finally
                {
                    Time.inFixedStep = false;
                }
                Coroutines.Resume(Coroutines.Phase.Fixed);
            }

            foreach (var b in Snapshot()) if (!b.started && Ready(b))
            {
                b.started = true;
                Messages.CallStart(b);
            }
            foreach (var b in Snapshot()) if (b.started && Ready(b)) Messages.Call(b, "Update");
            Invokes.Process();
            Coroutines.Resume(Coroutines.Phase.Update);
            if (OnFrameUpdate != null)
                foreach (Action a in OnFrameUpdate.GetInvocationList())
                {
                    try
                    {
                        a();
                    }
                    catch (Exception e)
                    {
                        ReportException(e);
                    }
                }
            foreach (var b in Snapshot()) if (b.started && Ready(b)) Messages.Call(b, "LateUpdate");
            Coroutines.Resume(Coroutines.Phase.EndOfFrame);
            ProcessDestroys();
            behaviours.RemoveAll(b => b.destroyed);
            objects.RemoveAll(g => g.destroyed);
        }

        static bool Ready(MonoBehaviour b)
        {
            return !b.destroyed && b.awoken && b.enabledCalled;
        }

        static MonoBehaviour[] Snapshot() { return behaviours.ToArray(); }

        /// <summary>Logs an exception a script threw (as Unity's console) and records it in Exceptions.</summary>
        public static void ReportException(Exception e)
        {
            while (e is System.Reflection.TargetInvocationException && e.InnerException != null) e = e.InnerException;
            Exceptions.Add(e);
            Console.Out.WriteLine("Exception: " + e.GetType().Name + ": " + e.Message);
            Console.Error.WriteLine(e.ToString());
        }

        // ---- object registry ----
        internal static void Register(GameObject go)
        {
            if (assetDepth > 0)
            {
                go.isAsset = true;
                return;
            }
            go.sceneRef = SceneManager.SceneForNewObjects;
            objects.Add(go);
            if (deferDepth > 0)
            {
                go.pending = true;
                pendingObjects.Add(go);
            }
        }

        /// <summary>The live root objects of every loaded scene (DontDestroyOnLoad ones included), in creation order.</summary>
        public static GameObject[] RootObjects()
        {
            var list = new List<GameObject>();
            foreach (var go in objects) if (!go.destroyed && go.TransformRef.parentRef == null) list.Add(go);
            return list.ToArray();
        }

        internal static IEnumerable<GameObject> LiveObjects()
        {
            foreach (var go in objects.ToArray()) if (!go.destroyed) yield return go;
        }

        internal static IEnumerable<Object> FindObjects(Type type, bool includeInactive)
        {
            foreach (var go in objects.ToArray())
            {
                if (go.destroyed || (!includeInactive && !go.activeInHierarchy)) continue;
                if (type.IsInstanceOfType(go))
                {
                    yield return go;
                    continue;
                }
                foreach (var c in go.components.ToArray())
                    if (!c.destroyed && type.IsInstanceOfType(c)) yield return c;
            }
        }

        internal static void BeginDefer() { deferDepth++; }

        internal static void EndDefer()
        {
            if (--deferDepth > 0) return;
            var list = pendingObjects.ToArray();
            pendingObjects.Clear();
            var set = new HashSet<GameObject>(list);
            foreach (var go in list) go.pending = false;
            foreach (var go in list)
            {
                if (go.destroyed) continue;
                var p = go.TransformRef.parentRef;
                if (p != null && set.Contains(p.go)) continue;  // woken with its parent
                if (go.activeInHierarchy) Activate(go);
            }
        }

        internal static void ComponentAdded(Component c)
        {
            var go = c.go;
            if (go.isAsset) return;
            var mb = c as MonoBehaviour;
            if (mb == null) return;
            behaviours.Add(mb);
            if (go.pending || !go.activeInHierarchy) return;
            mb.awoken = true;
            Messages.Call(mb, "Awake");
            if (mb.enabled && !mb.destroyed && !mb.enabledCalled && go.activeInHierarchy)
            {
                mb.enabledCalled = true;
                Messages.Call(mb, "OnEnable");
            }
        }

        internal static void ActivationChanged(GameObject go, bool active)
        {
            if (go.isAsset || go.pending) return;
            if (active) Activate(go); else Deactivate(go);
        }

        static void Activate(GameObject go)
        {
            if (go.destroyed || !go.activeInHierarchy) return;
            foreach (var c in go.components.ToArray())
            {
                var mb = c as MonoBehaviour;
                if (mb == null || mb.destroyed) continue;
                if (!go.activeInHierarchy) return;
                if (!mb.awoken)
                {
                    mb.awoken = true;
                    Messages.Call(mb, "Awake");
                }
                if (mb.enabled && !mb.enabledCalled && !mb.destroyed && go.activeInHierarchy)
                {
                    mb.enabledCalled = true;
                    Messages.Call(mb, "OnEnable");
                }
            }
            foreach (var child in go.TransformRef.children.ToArray())
                if (child.go.activeSelfFlag && !child.go.pending) Activate(child.go);
        }

        static void Deactivate(GameObject go)
        {
            foreach (var c in go.components.ToArray())
            {
                var mb = c as MonoBehaviour;
                if (mb == null || mb.destroyed) continue;
                if (mb.enabledCalled)
                {
                    mb.enabledCalled = false;
                    Messages.Call(mb, "OnDisable");
                }
                Coroutines.StopAll(mb);
            }
            foreach (var child in go.TransformRef.children.ToArray())
                if (child.go.activeSelfFlag) Deactivate(child.go);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            var mb = b as MonoBehaviour;
            if (mb == null || mb.destroyed || mb.go == null || mb.go.isAsset || mb.go.pending) return;
            if (!mb.go.activeInHierarchy) return;
            if (mb.enabled && !mb.enabledCalled)
            {
                if (!mb.awoken)
                {
                    mb.awoken = true;
                    Messages.Call(mb, "Awake");
                }
                mb.enabledCalled = true;
                Messages.Call(mb, "OnEnable");
            }
            else if (!mb.enabled && mb.enabledCalled)
            {
                mb.enabledCalled = false;
                Messages.Call(mb, "OnDisable");
            }
        }

        // ---- destruction ----
        internal static void QueueDestroy(Object obj, float delay)
        {
            double due = delay <= 0 ? double.MinValue : Time.timeD + delay;
            destroyQueue.Add(new KeyValuePair<Object, double>(obj, due));
        }

        static void ProcessDestroys()
        {
            if (destroyQueue.Count == 0) return;
            var due = new List<Object>();
            for (int i = 0; i < destroyQueue.Count; i++)
            {
                if (destroyQueue[i].Value <= Time.timeD + 1e-6)
                {
                    due.Add(destroyQueue[i].Key);
                    destroyQueue.RemoveAt(i);
                    i--;
                }
            }
            foreach (var o in due) if (o) DestroyNow(o);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            var go = obj as GameObject;
            if (go != null)
            {
                DestroyGameObject(go);
                return;
            }
            var c = obj as Component;
            if (c == null)
            {
                obj.destroyed = true;
                return;
            }
            if (c is Transform)
            {
                Debug.LogError("Can't destroy Transform component of '" + c.name + "'. If you want to destroy the game object, please call 'Destroy' on the game object instead.");
                return;
            }
            var mb = c as MonoBehaviour;
            if (mb != null)
            {
                if (mb.enabledCalled)
                {
                    mb.enabledCalled = false;
                    Messages.Call(mb, "OnDisable");
                }
                if (mb.awoken) Messages.Call(mb, "OnDestroy");
                Coroutines.StopAll(mb);
                Invokes.Cancel(mb, null);
            }
            c.destroyed = true;
            if (c.go != null) c.go.components.Remove(c);
        }

        static void DestroyGameObject(GameObject go)
        {
            if (go.destroying) return;
            var all = new List<GameObject>();
            Collect(go, all);
            foreach (var g in all) g.destroying = true;
            foreach (var g in all)
            {
                foreach (var c in g.components.ToArray())
                {
                    var mb = c as MonoBehaviour;
                    if (mb == null || mb.destroyed) continue;
                    if (mb.enabledCalled)
                    {
                        mb.enabledCalled = false;
                        Messages.Call(mb, "OnDisable");
                    }
                }
            }
            foreach (var g in all)
            {
                foreach (var c in g.components.ToArray())
                {
                    var mb = c as MonoBehaviour;
                    if (mb == null || mb.destroyed) continue;
                    if (mb.awoken) Messages.Call(mb, "OnDestroy");
                    Coroutines.StopAll(mb);
                    Invokes.Cancel(mb, null);
                }
            }
            foreach (var g in all)
            {
                g.destroyed = true;
                foreach (var c in g.components) c.destroyed = true;
            }
            var tr = go.TransformRef;
            if (tr.parentRef != null) tr.parentRef.children.Remove(tr);
            tr.parentRef = null;
        }

        static void Collect(GameObject go, List<GameObject> all)
        {
            all.Add(go);
            foreach (var c in go.TransformRef.children) Collect(c.go, all);
        }

        // destroys every root object of the given scenes at once (a single scene load)
        internal static void DestroyScenes(Predicate<Scene> which)
        {
            foreach (var go in objects.ToArray())
                if (!go.destroyed && go.TransformRef.parentRef == null && which(go.sceneRef)) DestroyGameObject(go);
        }

        internal static void CallOnAll(string message)
        {
            foreach (var b in Snapshot()) if (!b.destroyed && b.awoken) Messages.Call(b, message);
        }
    }

    public class UnityException : Exception
    {
        public UnityException() { }
        public UnityException(string message) : base(message) { }
    }

    public class MissingReferenceException : Exception
    {
        public MissingReferenceException() { }
        public MissingReferenceException(string message) : base(message) { }
    }
}
