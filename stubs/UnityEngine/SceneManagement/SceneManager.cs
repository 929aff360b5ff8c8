// Stand-in for UnityEngine.SceneManagement. Scenes are not written here: loading one makes its name
// active on a later frame and destroys every root object not kept with DontDestroyOnLoad.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public partial struct Scene
    {
        public string name { get; internal set; }
    }

    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    public static partial class SceneManager
    {
        private static Scene active;
        private static readonly List<KeyValuePair<string, AsyncOperation>> loading = new List<KeyValuePair<string, AsyncOperation>>();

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
    }
}
