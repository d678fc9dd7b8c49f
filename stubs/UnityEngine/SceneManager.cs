// Stand-in for UnityEngine.SceneManagement: scenes are builders the host registers by name; single and additive loads, async loads.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public struct Scene
    {
        internal int handle;

        internal Scene(int handle) { this.handle = handle; }

        internal SceneManager.SceneData Data
        {
            get { SceneManager.SceneData d; return SceneManager.scenes.TryGetValue(handle, out d) ? d : null; }
        }

        public string name { get { var d = Data; return d == null ? null : d.name; } }

        public override bool Equals(object o) { return o is Scene && ((Scene)o).handle == handle; }
        public override int GetHashCode() { return handle; }
    }

    public static class SceneManager
    {
        internal class SceneData { public string name; public int buildIndex; public bool loaded; }
        class Request { public string name; public LoadSceneMode mode; public AsyncOperation op; }

        static readonly List<KeyValuePair<string, Action>> builders = new List<KeyValuePair<string, Action>>();
        internal static readonly Dictionary<int, SceneData> scenes = new Dictionary<int, SceneData>();
        static readonly List<Request> requests = new List<Request>();
        static int nextHandle;
        static Scene active, building, ddol;
        static bool isBuilding;

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        static SceneManager() { Reset(); }

        internal static void Register(string name, Action build)
        {
            for (int i = 0; i < builders.Count; i++)
                if (builders[i].Key == name)
                {
                    builders[i] = new KeyValuePair<string, Action>(name, build);
                    return;
                }
            builders.Add(new KeyValuePair<string, Action>(name, build));
        }

        internal static void Reset()
        {
            scenes.Clear();
            requests.Clear();
            nextHandle = 0;
            isBuilding = false;
            ddol = NewScene("DontDestroyOnLoad", -1);
            active = NewScene("", -1);   // the untitled scene the host's own objects land in before any load
            building = default(Scene);
        }

        static Scene NewScene(string name, int index)
        {
            var s = new Scene(++nextHandle);
            scenes[s.handle] = new SceneData { name = name, buildIndex = index, loaded = true };
            return s;
        }

        internal static Scene DontDestroyScene { get { return ddol; } }
        internal static Scene SceneForNewObjects { get { return isBuilding ? building : active; } }

        public static Scene GetActiveScene() { return active; }

        static int IndexOf(string name)
        {
            for (int i = 0; i < builders.Count; i++) if (builders[i].Key == name) return i;
            // Unity also accepts the last part of a path
            for (int i = 0; i < builders.Count; i++) if (name != null && name.EndsWith("/" + builders[i].Key)) return i;
            return -1;
        }

        static bool Check(string name)
        {
            if (IndexOf(name) >= 0) return true;
            Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
            return false;
        }

        public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }
        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            if (!Check(sceneName)) return;
            requests.Add(new Request { name = builders[IndexOf(sceneName)].Key, mode = mode });
        }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            if (!Check(sceneName)) return null;
            var op = new AsyncOperation();
            requests.Add(new Request { name = builders[IndexOf(sceneName)].Key, mode = mode, op = op });
            return op;
        }

        // start of a frame: sync loads apply now; async ones rise to 0.9 and apply once allowed
        internal static void ProcessLoads()
        {
            while (requests.Count > 0)
            {
                var r = requests[0];
                if (r.op != null)
                {
                    if (r.op.progressValue < 0.9f)
                    {
                        // Progress here climbs by a fixed 0.45 each frame this runs, so 0 becomes
                        // 0.45 and then 0.9. Unity instead moves progress with the actual loading
                        // work. In both, progress waits at 0.9 until allowSceneActivation is set.
                        r.op.progressValue = Math.Min(0.9f, r.op.progressValue + 0.45f);
                        return;
                    }
                    if (!r.op.allowSceneActivation) return;
                }
                requests.RemoveAt(0);
                Apply(r);
            }
        }

        static void Apply(Request r)
        {
            // Writes the name of every applied scene to standard output, which Unity's
            // SceneManager does not do.
            Console.Out.WriteLine("Scene: " + r.name);
            if (r.mode == LoadSceneMode.Single)
            {
                Engine.DestroyScenes(s => s.handle != ddol.handle);
                foreach (var kv in new List<KeyValuePair<int, SceneData>>(scenes))
                {
                    if (kv.Key == ddol.handle || !kv.Value.loaded) continue;
                    kv.Value.loaded = false;
                }
            }
            var scene = NewScene(r.name, IndexOf(r.name));
            if (r.mode == LoadSceneMode.Single)
            {
                active = scene;
                Time.SceneLoaded();
            }
            Engine.BeginDefer();
            var prevBuilding = building; var prevIsBuilding = isBuilding;
            building = scene; isBuilding = true;
            try
            {
                builders[IndexOf(r.name)].Value();
            }
            catch (Exception e)
            {
                Engine.ReportException(e);
            }
            finally
            {
                building = prevBuilding; isBuilding = prevIsBuilding;
                Engine.EndDefer();
            }
            if (r.op != null) r.op.Complete();
            if (sceneLoaded != null)
                foreach (UnityAction<Scene, LoadSceneMode> h in sceneLoaded.GetInvocationList())
                {
                    try
                    {
                        h(scene, r.mode);
                    }
                    catch (Exception e)
                    {
                        Engine.ReportException(e);
                    }
                }
        }
    }
}
