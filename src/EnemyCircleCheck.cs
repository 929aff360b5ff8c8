/*
 * Turns a player touch into a delayed kill. The trigger collider is switched off and a warning
 * replaces the avatar for timeWarning seconds. Then the box appears, and 0.05 seconds later the
 * linked enemy dies by the player.
 */
using System.Collections;
using UnityEngine;

public class EnemyCircleCheck : MonoBehaviour
{
    /// <summary>
    /// Resets the visuals and re-arms the collider so a reused object starts fresh.
    /// </summary>
    private void OnEnable()
    {
        this.box.SetActive(false);
        this.warning.SetActive(false);
        this.avatar.SetActive(true);
        this.check.enabled = true;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            base.StartCoroutine(this.Wait());
        }
    }

    private IEnumerator Wait()
    {
        // Disabling the collider first keeps another Player contact from starting a second
        // countdown.
        this.check.enabled = false;
        this.warning.SetActive(true);
        this.avatar.SetActive(false);
        yield return new WaitForSeconds(this.timeWarning);
        this.warning.SetActive(false);
        this.box.SetActive(true);
        base.StartCoroutine(this.WaitDelay());
        yield break;
    }

    private IEnumerator WaitDelay()
    {
        yield return new WaitForSeconds(0.05f);
        this.enemyEx.DieByPlayer();
        yield break;
    }

    public EnemyEx enemyEx;

    public GameObject box;

    public CircleCollider2D check;

    public GameObject warning;

    public GameObject avatar;

    public float timeWarning = 0.5f;
}
