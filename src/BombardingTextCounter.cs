/*
 * Shows the run's destroyed-base count in a text field one second after each OnChangeNumberOfBase
 * notification, and unsubscribes when destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using MoreMountains.Tools;
using TMPro;
using UnityEngine;

public class BombardingTextCounter : MonoBehaviour
{
    [SerializeField] TextMeshProUGUI txtBaseDestroyedCounter;

    // Start is called before the first frame update
    void Start()
    {
        BombardingLevelManager.Instance.OnChangeNumberOfBase += OnChangeTextCounter;
    }

    private void OnChangeTextCounter(int numberOfBaseDestroyed)
    {
        StartCoroutine(CoroutineSetText(numberOfBaseDestroyed));
    }

    /// <summary>
    /// Each change starts its own delayed coroutine, so every value written is the count from one
    /// second earlier.
    /// </summary>
    private IEnumerator CoroutineSetText(int numberOfBaseDestroyed)
    {
        yield return new WaitForSeconds(1f);
        txtBaseDestroyedCounter.SetText(numberOfBaseDestroyed.ToString());
    }

    private void OnDestroy()
    {
        BombardingLevelManager.Instance.OnChangeNumberOfBase -= OnChangeTextCounter;
    }
}
