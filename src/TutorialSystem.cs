/*
 * Runs click-through tutorials. Each StepTutorial is a list of steps, and each step can open a
 * popup and name a button the player must press. ActiveTutorial resets the step counter and shows
 * the first step. NextStep applies a step's popup and target, then advances. An observer shows the
 * highlight and touch blocker whenever a target button is set. In Update, a mouse-up raycast that
 * hits the target invokes the button and moves on. Once every step is done, Esc-back is restored.
 * The class also keeps per-tutorial PlayerPrefs flags and a timed hint object for each of two
 * slots.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using MoreMountains.Tools;
using Sirenix.OdinInspector;
using UniRx;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TutorialSystem : Singleton<TutorialSystem>
{
    [Header("Watch Tutorial")]
    public bool turnOnTutorial = true;
    /// <summary>
    /// Index into tutorials for the tutorial now running.
    /// </summary>
    public int indexTutorial;

    /// <summary>
    /// Set to the step count of the running tutorial. currentStep counts the steps already shown.
    /// </summary>
    public int maxStep;

    public int currentStep;

    public bool runningTutorial;
    [Header("Contents - Tutorial Force Click")]
    public RectTransform rectBlockTouch;
    public RectTransform targetTutorial;
    public Popup[] popups;
    public Button targetDynamicButtonOnUI;
    public StepTutorial[] tutorials;
    /// <summary>
    /// Reused on every click to hold raycast results, so no new list is made each time.
    /// </summary>
    private readonly List<RaycastResult> results = new List<RaycastResult>();
    private string TagDotweenTargetTutorial = "TargetTutorial";
    private bool hit;

    private void Start()
    {
        // ObserveEveryValueChanged polls the field each frame, so any assignment, whether from
        // NextStep or ForceChangeTargetDynamic, shows or hides both overlays. AddTo(this) ends the
        // subscription along with this component.
        this.ObserveEveryValueChanged(x => x.targetDynamicButtonOnUI).Subscribe(a =>
        {
            if (a != null)
            {
                targetTutorial.gameObject.SetActive(true);
                rectBlockTouch.gameObject.SetActive(true);
            }
            else
            {
                targetTutorial.gameObject.SetActive(false);
                rectBlockTouch.gameObject.SetActive(false);
            }
        }).AddTo(this);
    }

    private void OnApplicationQuit()
    {
        CheckQuitTutorial();
    }

    public void CheckQuitTutorial()
    {
        // Only flags already set change here, and they become -10. For example, a 1 written by
        // CheckTutorial becomes -10, while a key still at 0 is left alone.
        if (PlayerPrefs.GetInt(TAG_TUTORIAL_1, 0) != 0)
         PlayerPrefs.SetInt(TAG_TUTORIAL_1, -10);

     if (PlayerPrefs.GetInt(TAG_TUTORIAL_2, 0) != 0)
         PlayerPrefs.SetInt(TAG_TUTORIAL_2, -10);

     if (PlayerPrefs.GetInt(TAG_TUTORIAL_3, 0) != 0)
         PlayerPrefs.SetInt(TAG_TUTORIAL_3, -10);
        
     if (PlayerPrefs.GetInt(TAG_TUTORIAL_4, 0) != 0)
         PlayerPrefs.SetInt(TAG_TUTORIAL_4, -10);
    }
    private void Update()
    {
        if (runningTutorial)
        {
            if (Input.GetMouseButtonUp(0) && !hit)
            {
                var pointData = new PointerEventData(EventSystem.current)
                {
                    position = new Vector2(Input.mousePosition.x, Input.mousePosition.y)
                };

                results.Clear();
                // The click is found by raycasting all UI under the pointer. The target is then
                // triggered by code through Hit instead of by the button receiving the click
                // itself.
                EventSystem.current.RaycastAll(pointData, results);
                if (results.Count > 0)
                {
                    foreach (var item in results)
                    {
                        if (targetDynamicButtonOnUI != null)
                        {
                            if (item.gameObject.Equals(targetDynamicButtonOnUI.gameObject))
                                Hit(item.gameObject);
                        }
                    }
                }
            }
            
            if (targetDynamicButtonOnUI != null)
            {
                // The highlight is moved onto the target every frame, so it follows a button that
                // moves.
                targetTutorial.transform.position = targetDynamicButtonOnUI.transform.position;
            }
        }
    }

    private void Hit(GameObject gameObject)
    {
        targetDynamicButtonOnUI.onClick.Invoke();
        // Invoking onClick before NextStep lets the button's own action run, for example opening a
        // screen, before the next step is applied.
        NextStep(tutorials[indexTutorial]);
    }

    private void OpenPopup(Popup input)
    {
        ZUIManager.Instance.OpenPopup(input);
    }

    [Button]
    private void TestAds()
    {
        CheckTutorial(indexTutorial);
    }

    private void ActiveTutorial()
    {
        // Esc-back is turned off for the whole tutorial and turned on again only when NextStep
        // runs out of steps.
        ZUIManager.Instance.EscIsBack = false;
        // For a tutorial with 3 steps, maxStep is 3. The calls at currentStep 0, 1 and 2 show
        // steps, and the fourth call, after the third hit, ends the tutorial.
        maxStep = tutorials[indexTutorial].steps.Length;
        currentStep = 0;
        runningTutorial = true;
        NextStep(tutorials[indexTutorial]);
    }

    public const string TAG_TUTORIAL_1 = "1945_TUTORIAL_1";
    public const string TAG_TUTORIAL_2 = "1945_TUTORIAL_2";
    public const string TAG_TUTORIAL_3 = "1945_TUTORIAL_3";
    public const string TAG_TUTORIAL_4 = "1945_TUTORIAL_4";

    private void NextStep(StepTutorial data)
    {
        if(currentStep < maxStep) {
            if (data.steps[currentStep].popup != null)
                OpenPopup(data.steps[currentStep].popup);

            // The target is cleared first, so a step without rectTarget hides the highlight and
            // blocker.
            targetDynamicButtonOnUI = null;
            if (data.steps[currentStep].rectTarget != null)
                targetDynamicButtonOnUI = data.steps[currentStep].rectTarget;

            currentStep++;
        } else {
            ZUIManager.Instance.EscIsBack = true;
            targetDynamicButtonOnUI = null;
            runningTutorial = false;
        }
        
        // Restarts every tween with the TargetTutorial id, both after a step and when the tutorial
        // ends.
        DOTween.Restart(TagDotweenTargetTutorial, true, -1);
    }

    public void BackPopup()
    {
        ZUIManager.Instance.Back();
    }

    /// <summary>
    /// Same as CheckTutorial, but it writes no PlayerPrefs flag.
    /// </summary>
    public void ForceCheckTutorial(int input)
    {
        indexTutorial = input;
        ActiveTutorial();
    }

    public void CheckTutorial(int input)
    {
        indexTutorial = input;
        ActiveTutorial();
        // Only indices 0 to 3 have a flag. Other indices run the tutorial without saving anything.
        switch (input) {
            case 0:
                PlayerPrefs.SetInt(TAG_TUTORIAL_1, 1);
                break;
            case 1:
                PlayerPrefs.SetInt(TAG_TUTORIAL_2, 1);
                break;
            case 2:
                PlayerPrefs.SetInt(TAG_TUTORIAL_3, 1);
                break;
            case 3:
                PlayerPrefs.SetInt(TAG_TUTORIAL_4, 1);
                break;
        }
    }

    public void ForceChangeTargetDynamic(Button input)
    {
        targetDynamicButtonOnUI = input;
    }

    /// <summary>
    /// Sets a step's target at runtime, for buttons that exist only once their UI is built. It must
    /// be called before NextStep reaches that step.
    /// </summary>
    public void ForceChangeContentTutorial(int indexContent, int indexStep, Button input)
    {
        tutorials[indexContent].steps[indexStep].rectTarget = input;
    }

    public void ForceChangeTimeScale(float input)
    {
        // This also slows or pauses the WaitForSeconds delays in
        // TimerActiveCheckHandleClickObject, since they run on scaled time.
        Time.timeScale = input;
    }
    
    [System.Serializable]
    public class UITutorial
    {
        public Popup popup;
        public Button rectTarget;
    }

    [System.Serializable]
    public class StepTutorial
    {
        public string nameTutorial;
        public UITutorial[] steps;
    }
    
    [Header("Contents - Auto Tutorial Handle Click")]
    public GameObject[] handleClickObjects;

    /// <summary>
    /// Each index has one coroutine slot, and a new timer starts only if that slot is empty. index
    /// must be 0 or 1 to fit coroutineHandleClick.
    /// </summary>
    public void ActiveCheckHandleClickObject(int index)
    {
        if (coroutineHandleClick[index] == null)
        {
            coroutineHandleClick[index] = StartCoroutine(TimerActiveCheckHandleClickObject(index));
        }
    }

    /// <summary>
    /// Hides the hint object, stops any pending timer and frees the slot, so
    /// ActiveCheckHandleClickObject can start a new one.
    /// </summary>
    public void DeactiveHandleClickObject(int index)
    {
        handleClickObjects[index].SetActive(false);
        if (coroutineHandleClick[index] != null)
        {
            StopCoroutine(coroutineHandleClick[index]);
            coroutineHandleClick[index] = null;
        }
    }
    
    private Coroutine[] coroutineHandleClick = new Coroutine[2];

    /// <summary>
    /// Waits 15 seconds of scaled time, shows the hint for 3 seconds, then hides it and frees the
    /// slot.
    /// </summary>
    private IEnumerator TimerActiveCheckHandleClickObject(int index)
    {
        yield return new WaitForSeconds(15);
        handleClickObjects[index].SetActive(true);
        yield return new WaitForSeconds(3);
        DeactiveHandleClickObject(index);
    }
}
