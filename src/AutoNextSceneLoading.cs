/*
 * Loads the scene named by nameScene in the background and lets it activate once loading has
 * reached 0.9 progress, one frame later. With no GameMasterController assigned, loading starts
 * right away. Otherwise it waits for that controller's OnCreateHandlerSuccess event. In a
 * LoadingData scene the event handler then picks Introduce the first time (saving a flag and
 * granting 100 energy) or Menu afterwards.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = System.Object;

public class AutoNextSceneLoading : MonoBehaviour
{
    public string nameScene;
    public float delay = 1.5f;
    private AsyncOperation async;    
    [SerializeField] private GameMasterController gameMasterController;
    
    private void Start()
    {
        if (gameMasterController != null)
        {
            // The load is put off until the controller raises this event, so nameScene can still
            // be replaced before loading begins.
            gameMasterController.OnCreateHandlerSuccess += OnCreateHandlerSuccess;
        }
        else
        {
            StartCoroutine(AsyncLoading());
        }
    }

    private void OnCreateHandlerSuccess()
    {
        if (SceneManager.GetActiveScene().name.Contains("LoadingData"))
        {
            // The saved TimeFirstOpenGame key marks that the game was opened before, so Introduce
            // is chosen only while the key is absent.
            if (!SaveLoadHandler.Exist("TimeFirstOpenGame"))
            {
                nameScene = "Introduce";
                SaveLoadHandler.Save("TimeFirstOpenGame", true);
                // A new player starts with full energy.
                GameUnitWrapper.Instance.AddEnergy(100);
            }
            else
            {
                nameScene = "Menu";
                if (!SaveLoadHandler.Exist("TimeFirstOpenGame"))
                {
                    SaveLoadHandler.Save("TimeFirstOpenGame", true);   
                }
            }
        }
        
        StartCoroutine(AsyncLoading());
    }
    
    private IEnumerator _SwitchToScene(string sceneName){
        AsyncOperation   asyncLoad = SceneManager.LoadSceneAsync (sceneName);
        while (!asyncLoad.isDone){
            yield return null;
        }
        yield return asyncLoad;
    }

    private AsyncOperation asyncScene;

    private IEnumerator AsyncLoading()
    {
        // Waits one frame before the load begins.
        yield return null;

        asyncScene = SceneManager.LoadSceneAsync(nameScene);
        asyncScene.allowSceneActivation = false;

        // While allowSceneActivation is false, Unity holds progress at 0.9 until activation is
        // allowed, so this loop ends when the scene data is ready.
        while (asyncScene.progress < 0.9f)
        {
            yield return null;
        }

        yield return null;

        // Lets the loaded scene activate and replace the current one.
        asyncScene.allowSceneActivation = true;
    }
}
