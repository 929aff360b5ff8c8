// Stand-in for UnityEngine.SceneManagement. Scenes are not written here: loading one makes its name
// active on a later frame and destroys every root object not kept with DontDestroyOnLoad.
// An additive scene is only a name: it loads beside the active scene without replacing it or
// destroying anything, and unloading it drops the name. Its frames are stepped by a hidden
// kept-on-load object.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    public static class SceneManager
    {
        private static Scene active;
        private static readonly List<KeyValuePair<string, AsyncOperation>> loading = new List<KeyValuePair<string, AsyncOperation>>();
        private static AdditiveSceneRunner additiveRunner;
        private static readonly List<KeyValuePair<string, AsyncOperation>> additiveLoads = new List<KeyValuePair<string, AsyncOperation>>();
        private static readonly List<KeyValuePair<string, AsyncOperation>> additiveUnloads = new List<KeyValuePair<string, AsyncOperation>>();
        private static readonly List<string> additiveScenes = new List<string>();
        private static string additiveBesideScene;

        public static event UnityAction<Scene, Scene> activeSceneChanged;
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene()
        {
            return active;
        }

        public static void LoadScene(string sceneName)
        {
            LoadSceneAsync(sceneName);
        }

        // Scenes are not written, so the build list is empty: as in Unity for an index not in it,
        // the load is refused with an error.
        public static void LoadScene(int sceneBuildIndex)
        {
            Debug.LogError("Scene with build index " + sceneBuildIndex + " couldn't be loaded because it is not in the build list");
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var operation = new AsyncOperation();
            loading.Add(new KeyValuePair<string, AsyncOperation>(sceneName, operation));
            return operation;
        }

        // A pending load reaches 0.9 on the next frame and waits there until its activation is
        // allowed; then it replaces the active scene.
        internal static void Process()
        {
            foreach (KeyValuePair<string, AsyncOperation> load in loading.ToList())
            {
                load.Value.progress = 0.9f;
                if (!load.Value.allowSceneActivation) continue;
                loading.Remove(load);
                foreach (GameObject root in EngineLoop.RootObjects().Where(go => !go.keepOnLoad).ToList()) EngineLoop.DestroyNow(root);
                Scene previous = active;
                active = new Scene { name = load.Key };
                Time.levelLoadTime = Time.time;
                load.Value.progress = 1f;
                load.Value.isDone = true;
                Debug.Log("Scene loaded: " + load.Key);
                activeSceneChanged?.Invoke(previous, active);
                sceneLoaded?.Invoke(active, LoadSceneMode.Single);
            }
        }

        internal static void Reset()
        {
            active = new Scene();
            loading.Clear();
            activeSceneChanged = null;
            sceneLoaded = null;
        }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single) return LoadSceneAsync(sceneName);
            EnsureAdditiveRunner();
            var operation = new AsyncOperation();
            additiveLoads.Add(new KeyValuePair<string, AsyncOperation>(sceneName, operation));
            return operation;
        }

        // Null, as in Unity, when no additive scene of that name is loaded.
        public static AsyncOperation UnloadSceneAsync(string sceneName)
        {
            EnsureAdditiveRunner();
            DropScenesOfReplacedScene();
            if (!additiveScenes.Contains(sceneName) || additiveUnloads.Any(u => u.Key == sceneName))
            {
                Debug.LogError("Scene to unload is not loaded: " + sceneName);
                return null;
            }
            var operation = new AsyncOperation();
            additiveUnloads.Add(new KeyValuePair<string, AsyncOperation>(sceneName, operation));
            return operation;
        }

        // A new runner is made after EngineLoop.Reset destroyed the old one; what the old one
        // held belonged to the world before the reset.
        private static void EnsureAdditiveRunner()
        {
            if (additiveRunner != null) return;
            additiveLoads.Clear();
            additiveUnloads.Clear();
            additiveScenes.Clear();
            additiveBesideScene = active.name;
            var go = new GameObject("SceneManager (additive scenes)");
            Object.DontDestroyOnLoad(go);
            additiveRunner = go.AddComponent<AdditiveSceneRunner>();
        }

        // A single load replaces the additive scenes too.
        private static void DropScenesOfReplacedScene()
        {
            if (additiveBesideScene == active.name) return;
            additiveScenes.Clear();
            additiveBesideScene = active.name;
        }

        // Like Process for single loads: a pending load reaches 0.9 on the next frame and waits
        // there until its activation is allowed. An unload finishes on the next frame.
        internal static void ProcessAdditive()
        {
            DropScenesOfReplacedScene();
            foreach (KeyValuePair<string, AsyncOperation> load in additiveLoads.ToList())
            {
                load.Value.progress = 0.9f;
                if (!load.Value.allowSceneActivation) continue;
                additiveLoads.Remove(load);
                additiveScenes.Add(load.Key);
                load.Value.progress = 1f;
                load.Value.isDone = true;
                Debug.Log("Scene loaded (additive): " + load.Key);
                sceneLoaded?.Invoke(new Scene { name = load.Key }, LoadSceneMode.Additive);
            }
            foreach (KeyValuePair<string, AsyncOperation> unload in additiveUnloads.ToList())
            {
                additiveUnloads.Remove(unload);
                additiveScenes.Remove(unload.Key);
                unload.Value.progress = 1f;
                unload.Value.isDone = true;
                Debug.Log("Scene unloaded: " + unload.Key);
            }
        }
    }

    internal class AdditiveSceneRunner : MonoBehaviour
    {
        private void Update()
        {
            SceneManager.ProcessAdditive();
        }
    }
}
