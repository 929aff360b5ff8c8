/*
 * Each time the component is enabled, a coroutine waits timeDelay seconds and then deactivates
 * oBject.
 */
using System.Collections;
using UnityEngine;

public class DelayTimingEnable : MonoBehaviour
{
    
    public GameObject oBject;
    public float timeDelay = 2;

    private void OnEnable()
    {
        StartCoroutine(Wait());
    }

    IEnumerator Wait()
    {
        yield return new WaitForSeconds(timeDelay);
        oBject.SetActive(false);
    }
}
