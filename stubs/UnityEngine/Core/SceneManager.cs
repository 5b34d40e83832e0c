// Stand-in for the Unity engine: UnityEngine.SceneManagement (scenes as lists of root objects; loads finish on the next frame).
// No scene files exist. A loaded scene holds the tree of the view file "Scenes/<scene name>.view" under
// EngineHost.ResourcesRoot when there is one (see ViewFile.cs), else nothing: the view's root, named after the scene,
// as the scenes that SceneModule loads have it; for "Login", the scene that the splash loads, the view's top objects,
// each a root, as the game finds them. After EngineHost.Reset one empty scene "Login" is loaded and active.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    internal sealed class SceneData
    {
        public string name;
        public int handle;
        public bool isLoaded;
        public readonly List<GameObject> roots = new List<GameObject>();
    }

    public struct Scene
    {
        readonly int m_Handle;

        internal Scene(int handle) { m_Handle = handle; }

        internal SceneData Data { get { return SceneManager.ByHandle(m_Handle); } }

        public string name { get { SceneData d = Data; return d == null ? null : d.name; } }
        public bool isLoaded { get { SceneData d = Data; return d != null && d.isLoaded; } }
        public bool IsValid() { return Data != null; }

        public GameObject[] GetRootGameObjects()
        {
            SceneData d = Data;
            if (d == null) throw new ArgumentException("The scene is invalid.");
            return d.roots.ToArray();
        }
    }

    public enum LoadSceneMode
    {
        Single = 0,
        Additive = 1,
    }

    public static class SceneManager
    {
        const string FirstSceneName = "Login";

        static readonly List<SceneData> s_Loaded = new List<SceneData>();
        static readonly Dictionary<int, SceneData> s_ByHandle = new Dictionary<int, SceneData>();
        static SceneData s_Active;
        static SceneData s_DontDestroy;
        static int s_NextHandle = 1;

        static SceneData NewScene(string name)
        {
            SceneData d = new SceneData { name = name, handle = s_NextHandle++, isLoaded = true };
            s_ByHandle[d.handle] = d;
            return d;
        }

        internal static SceneData ByHandle(int handle)
        {
            SceneData d;
            return handle != 0 && s_ByHandle.TryGetValue(handle, out d) && d.isLoaded ? d : null;
        }

        internal static SceneData ActiveSceneData
        {
            get
            {
                if (s_Active == null)
                {
                    s_Active = NewScene(FirstSceneName);
                    s_Loaded.Add(s_Active);
                }
                return s_Active;
            }
        }

        static void Ensure() { SceneData unused = ActiveSceneData; }

        internal static SceneData DontDestroyScene
        {
            get { return s_DontDestroy ?? (s_DontDestroy = NewScene("DontDestroyOnLoad")); }
        }

        internal static void ResetScenes()
        {
            s_Loaded.Clear();
            s_ByHandle.Clear();
            s_Active = null;
            s_DontDestroy = null;
        }

        public static int sceneCount { get { Ensure(); return s_Loaded.Count; } }

        public static Scene GetActiveScene() { return new Scene(ActiveSceneData.handle); }

        public static Scene GetSceneAt(int index)
        {
            Ensure();
            if (index < 0 || index >= s_Loaded.Count) throw new ArgumentException("The scene index is out of range.");
            return new Scene(s_Loaded[index].handle);
        }

        public static Scene GetSceneByName(string name)
        {
            Ensure();
            foreach (SceneData d in s_Loaded) if (d.name == name) return new Scene(d.handle);
            return new Scene(0);
        }

        public static bool SetActiveScene(Scene scene)
        {
            SceneData d = scene.Data;
            if (d == null || !s_Loaded.Contains(d)) return false;
            s_Active = d;
            return true;
        }

        // Moves the roots of one scene into another and unloads the first.
        public static void MergeScenes(Scene sourceScene, Scene destinationScene)
        {
            SceneData src = sourceScene.Data, dst = destinationScene.Data;
            if (src == null || dst == null) throw new ArgumentException("Scenes must be valid and loaded.");
            if (src == dst) return;
            foreach (GameObject go in src.roots.ToArray()) go.MoveToScene(dst);
            Unload(src);
            if (s_Active == src) s_Active = dst;
        }

        static void Unload(SceneData d)
        {
            s_Loaded.Remove(d);
            d.isLoaded = false;
            s_ByHandle.Remove(d.handle);
        }

        // The load happens at the start of the next frame: in Single mode every object not kept by
        // DontDestroyOnLoad is destroyed and the new scene becomes the active one.
        public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }

        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            AsyncOperation op = new AsyncOperation();
            op.m_OnDone = () => Load(sceneName, mode);
            EngineHost.CompleteNextFrame(op);
        }

        static void Load(string sceneName, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
            {
                Ensure();
                foreach (SceneData d in s_Loaded.ToArray())
                {
                    foreach (GameObject go in d.roots.ToArray()) Object.DestroyImmediate(go);
                    Unload(d);
                }
            }
            SceneData scene = NewScene(sceneName);
            s_Loaded.Add(scene);
            if (mode == LoadSceneMode.Single) s_Active = scene;

            GameObject view = Resources.LoadView("Scenes/" + sceneName);
            if ((object)view != null)
            {
                SceneData keep = s_Active;
                s_Active = scene;
                foreach (Transform t in sceneName == FirstSceneName ? view.transform.m_Children.ToArray() : new[] { view.transform })
                    Object.Instantiate(t.m_GameObject).name = t.m_GameObject.name;
                s_Active = keep;
            }
        }
    }
}
