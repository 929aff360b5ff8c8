/*
 * Switches a wingman between its normal and power-up gun sets when UIStatePlayInGame raises
 * getPowerUp. A power-up lasts timeRemainPowerUp seconds, and pickups during it restart that time
 * instead of adding a second coroutine. isRetainPowerUp tells whether a power-up coroutine is
 * running; it is reset on enable and at the end of the coroutine.
 */
using System.Collections;
using SkyGameKit;
using UnityEngine;


public class WingmanGetPowerUp : MonoBehaviour
{
    public GameObject[] GunNormal;
    public GameObject[] GunPowerUp;
    public float timer = 0;
    private bool isRetainPowerUp = false;
    public float timeRemainPowerUp = 6f;

    /// <summary>
    /// Both gun sets start off, and the normal guns come on after 1 s. The event is subscribed on
    /// every enable and removed on disable.
    /// </summary>
    private void OnEnable()
    {
        isRetainPowerUp = false;
        if (SgkSingleton<UIStatePlayInGame>.Instance != null)
        {
            SgkSingleton<UIStatePlayInGame>.Instance.getPowerUp += GetPowerUp;
        }

        for (int i = 0; i < GunPowerUp.Length; i++)
        {
            GunPowerUp[i].SetActive(false);
        }

        for (int i = 0; i < GunNormal.Length; i++)
        {
            GunNormal[i].SetActive(false);
        }

        if (gameObject.activeInHierarchy)
        {
            this.Delay(1f, () =>
            {
                for (int i = 0; i < GunNormal.Length; i++)
                {
                    GunNormal[i].SetActive(true);
                }
            });
        }
    }

    private void OnDisable()
    {
        if (SgkSingleton<UIStatePlayInGame>.Instance != null)
        {
            SgkSingleton<UIStatePlayInGame>.Instance.getPowerUp -= GetPowerUp;
        }
    }

    void GetPowerUp()
    {
        // Example with 6 s: a second pickup 4 s in resets timer to 6, so the power-up lasts 10 s
        // in total.
        if (isRetainPowerUp == false)
        {
            // StartCoroutine needs an active object, so a pickup while inactive is ignored.
            if (gameObject.activeInHierarchy)
            {
                this.StartCoroutine(CoroutinePowerUpLifeTime());
            }
        }
        else
        {
            RetainPowerUp();
        }
    }

    void RetainPowerUp()
    {
        timer = timeRemainPowerUp;
    }

    IEnumerator CoroutinePowerUpLifeTime()
    {
        timer = timeRemainPowerUp;
        isRetainPowerUp = true;
        for (int i = 0; i < GunPowerUp.Length; i++)
        {
            GunPowerUp[i].SetActive(true);
        }

        for (int i = 0; i < GunNormal.Length; i++)
        {
            GunNormal[i].SetActive(false);
        }

        while (timer > 0)
        {
            // Counts down by frame time until timer reaches zero or below, then restores the
            // normal guns.
            timer -= Time.deltaTime;
            yield return null;
        }

        for (int i = 0; i < GunPowerUp.Length; i++)
        {
            GunPowerUp[i].SetActive(false);
        }

        for (int i = 0; i < GunNormal.Length; i++)
        {
            GunNormal[i].SetActive(true);
        }

        // Cleared so the next pickup starts a new coroutine rather than only resetting the timer.
        isRetainPowerUp = false;
    }
}
