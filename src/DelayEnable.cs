/*
 * Each time the component is enabled, a coroutine hides Vo at once and shows it again after
 * timeDelay seconds.
 */
using System.Collections;
using UnityEngine;

public class DelayEnable : MonoBehaviour
{
    public GameObject Vo;
    public float timeDelay = 1;

    private void OnEnable()
    {
        StartCoroutine(Wait());
    }

    IEnumerator Wait()
    {
        Vo.SetActive(false);
        yield return new WaitForSeconds(timeDelay);
        Vo.SetActive(true);
    }
}
