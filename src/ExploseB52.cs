/*
 * Moves a pooled object up to y = 12.5 over timeMove seconds while spawning random explosions at
 * random points along the way. When the move ends, it stops the explosions and returns the object
 * to "ItemPool".
 */
using UnityEngine;
using DG.Tweening;
using PathologicalGames;
using System.Collections;
using SkyGameKit;

public class ExploseB52 : MonoBehaviour
{
    public GameObject[] explose;
    public Transform[] pos;
    public float timeMove = 3;
    private bool check = true;
    private WaitForSeconds wait = new WaitForSeconds(0.1f);
    private void OnEnable()
    {
        check = true;
        transform.DOMoveY(12.5f, timeMove).SetEase(Ease.Linear)
        .OnComplete(() =>
        {
            // Clearing check ends the Wait loop after its current 0.1 s wait.
            check = false;
            Despawn();
        });
        // Explosions begin 0.5 s after enabling and repeat every 0.1 s. With timeMove 3 that gives
        // roughly 25 explosions before the tween completes.
        ActiveExplose();
    }

    private void ActiveExplose()
    {
        this.Delay(0.5f, () =>
        {
            StartCoroutine(Wait());
        });
    }

    IEnumerator Wait()
    {
        while (check)
        {
            yield return wait;
            Fu.SpawnExplosion(explose[Random.Range(0, explose.Length)], pos[Random.Range(0, pos.Length)].position, Quaternion.identity);
        }
    }

     private void Despawn()
    {
         // The object is returned only if "ItemPool" spawned it.
         if (PoolManager.Pools["ItemPool"].IsSpawned(transform))
        {
            PoolManager.Pools["ItemPool"].Despawn(transform);
        }
    }
}
