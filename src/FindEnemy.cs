/*
 * Keeps a gun object aimed at a target found by tag. A coroutine started on enable runs a lookup
 * every half second while the current target is missing or inactive. Update recomputes the angle
 * to the target every frame, shows and turns the gun only when that angle falls outside the band
 * between angleLeft and angleRight, and hides it otherwise.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FindEnemy : MonoBehaviour
{
    public Transform m_targetTransform;
    public float m_angle = 0;
    public string m_targetTagName = "Enemy";            // ten objeck
    Quaternion newRotation = new Quaternion();          // xoay
    public int angleRight = 315;                        // check area
    public int angleLeft = 45;                          // check area
    public GameObject gun;                              // hole
    public float speed = 10;                            // smooth

    void OnEnable()
    {
        StartCoroutine(Wait());
    }

    // Update is called once per frame
    void Update()
    {
        if (m_targetTransform != null && m_targetTransform.gameObject.activeInHierarchy)
        {
            m_angle = UbhUtil.GetAngleFromTwoPosition(transform, m_targetTransform, UbhUtil.AXIS.X_AND_Y);
            if (gun != null)
            {
                // With the defaults, angles such as 320 or 30 show the gun and an angle of 180
                // hides it.
                if (m_angle > angleRight || m_angle < angleLeft)
                {
                    gun.SetActive(true);
                    // The lerp factor is a fixed amount per frame (10 * 0.02 = 0.2 with the
                    // default fixed step), so the gun closes about 20% of the remaining rotation
                    // each frame, whatever the frame time.
                    gun.transform.localRotation = Quaternion.Lerp(gun.transform.localRotation, Quaternion.Euler(Vector3.forward * m_angle), speed * Time.fixedDeltaTime);
                }
                else
                {
                    gun.SetActive(false);
                }
            }
        }
        else
        {
            gun.SetActive(false);
        }
    }

    IEnumerator Wait()
    {
        // The loop ends once the object goes inactive, and OnEnable starts a fresh one, so each
        // enable runs one search loop.
        while (gameObject.activeInHierarchy)
        {
            yield return new WaitForSeconds(0.5f);
            FindTarget();
        }
    }

    private void FindTarget()
    {
        // A live target is kept until it is destroyed or deactivated; only then is a new one
        // looked up by tag.
        if ( m_targetTransform == null || !m_targetTransform.gameObject.activeInHierarchy)
        {
            m_targetTransform = UbhUtil.GetTransformFromTagName(m_targetTagName, false);
            if ( m_targetTransform != null)
                m_angle = UbhUtil.GetAngleFromTwoPosition(transform, m_targetTransform, UbhUtil.AXIS.X_AND_Y);
        }
    }
}
