// Stand-in for UnityEngine.SceneManagement's additive loading and unloading. An additive scene is
// only a name here: it loads beside the active scene without replacing it or destroying anything,
// and unloading it drops the name. The frames are stepped by a hidden kept-on-load object.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public static partial class SceneManager
    {
        private static AdditiveSceneRunner additiveRunner;
        private static readonly List<KeyValuePair<string, AsyncOperation>> additiveLoads = new List<KeyValuePair<string, AsyncOperation>>();
        private static readonly List<KeyValuePair<string, AsyncOperation>> additiveUnloads = new List<KeyValuePair<string, AsyncOperation>>();
        private static readonly List<string> additiveScenes = new List<string>();
        private static string additiveBesideScene;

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
