/*
 * Loads scenes, either directly or behind a full-screen loading bar. LoadingSceneWithAnimation
 * starts two coroutines that meet through doneLoadAsyncScene and asyncScene. One loads the scene
 * with activation held back. The other fills the bar by one percent per frame, and once it reaches
 * 100 and the load flag is set, it lets the scene activate.
 */
using MoreMountains.Tools;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;
using System.Collections;
using System.Collections.Generic;
using MEC;
using System;

public class LoadingManager : Singleton<LoadingManager>
{
    [Header("Loading Mini")]
    public GameObject loadingRootMini; //Đối với độ dài anim ngắn
    [Header("Loading Full Animation")]
    public GameObject rootLoading;
    public Slider sliderLoading;
    public TextMeshProUGUI txtProgressLoading;

    bool doneLoadAsyncScene = false;
    AsyncOperation asyncScene;
    [HideInInspector] public List<string> lstUIUseRootMini = new List<string>();

    public void LoadingScene(string nameScene)
    {
        SceneManager.LoadSceneAsync(nameScene);
    }

    public void LoadingSceneAdditive(string nameScene)
    {
        SceneManager.LoadSceneAsync(nameScene, LoadSceneMode.Additive);
    }

    public void GarbageCollect()
    {
        GC.Collect();
    }

    public void ActiveLoadingMiniRoot(string nameUI)
    {
    }

    /// <summary>
    /// Loading Animation
    /// </summary>
    /// <param name="nameScene"></param>
    public void LoadingSceneWithAnimation(string nameScene)
    {
        Timing.RunCoroutine(_EveryUpdateScene());
        StartCoroutine(TimingLoadingSceneWithAnimation(nameScene));
    }

    IEnumerator TimingLoadingSceneWithAnimation(string nameScene)
    {
        // Realtime waits ignore Time.timeScale, so loading goes on even while the game is paused.
        yield return new WaitForSecondsRealtime(0.42f);

        //Load scene bool
        asyncScene = SceneManager.LoadSceneAsync(nameScene);
        // Unity holds progress at 0.9 while activation is disallowed, which is why the loop below
        // waits for 0.9 rather than 1.
        asyncScene.allowSceneActivation = false;

        while (asyncScene.progress < 0.9f)
        {
            yield return new WaitForSecondsRealtime(1);
        }
        doneLoadAsyncScene = true;
    }

    IEnumerator<float> _EveryUpdateScene()
    {
        ZUIManager.Instance.EscIsBack = false;

        rootLoading.SetActive(true);
        float progress = 0;
        bool runLoading = true;
        bool run = true;
        while (run)
        {
            if (runLoading)
            {
                progress += 1f;
                // The bar is driven by frames, not by load progress: it reaches 100 after 100
                // frames and then waits for the load flag.
                if (progress >= 100)
                {
                    progress = 100;
                    runLoading = false;
                }
                txtProgressLoading.SetText("{0}%", progress);
                sliderLoading.value = progress;
            }
            else
            {
                if (doneLoadAsyncScene)
                {
                    run = false;
                    // Reset so the next animated load starts out waiting again.
                    doneLoadAsyncScene = false;
                    asyncScene.allowSceneActivation = true;
                }
            }
            yield return 0f;
        }
    }
}
