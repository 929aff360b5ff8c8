/*
 * Steers a homing device around the z axis in the same way as the homing missile controller. It
 * differs in the default search delay of 1.1 s and in idle steering that uses its own down axis.
 * Each enable resets the speed to initialVelocity, waits delayFindTarget, then locks onto the
 * nearest active on-screen object tagged tagNameTarget. It keeps that lock for durationFind
 * seconds and then only accelerates. Only rotation and CurrentVelocity are changed here.
 */
using System.Collections;
using UnityEngine;
using Sirenix.OdinInspector;

public class MissileHommingDevice : MonoBehaviour
{
    public float delayFindTarget = 1.1f;
    public float durationFind = 5f;
    [ValueDropdown("ValueTagTarget")]
    public string tagNameTarget = "Enemy";
    private string[] ValueTagTarget = new string[]
    {
        "Enemy"
        , "Player"
    };
    public float initialVelocity;
    public float acceleration;
    public float speedRotation;
    /// <summary>
    /// check turns true once the lock period has ended. After that, Moving no longer turns the
    /// device and only adds acceleration to its speed.
    /// </summary>
    private bool check;
    private float _currentVelocity;
    public float CurrentVelocity
    {
        get { return _currentVelocity; }
        set { _currentVelocity = value; }
    }
    private Vector3 direction = Vector3.down;
    public Transform m_target;
    private Transform thisTrans;
    private Quaternion rotation;
    private GameObject[] targetEnemy;

    private void OnEnable()
    {
        FindTarget();
    }
    // Use this for initialization
    void Start()
    {
        // Moving runs from FixedUpdate, which starts after Start, so the cached transform is
        // already set.
        thisTrans = transform;
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        if (gameObject.activeInHierarchy)
        {
            Moving();
        }
    }

    void Moving()
    {

        if (m_target == null)
        {
            if (!check)
            {
                // The aim uses the device's own down axis instead of world down, so it is
                // recomputed from the current rotation on every step. Zeroing x and y leaves only
                // the turn about z.
                rotation = Quaternion.LookRotation(-transform.up, Vector3.forward);
                rotation.x = 0;
                rotation.y = 0;
                thisTrans.rotation = Quaternion.Slerp(thisTrans.rotation, rotation, (speedRotation * Time.deltaTime));
                return;
            }
            else
            {
                // Once the search window is over, the device holds its heading and gains
                // acceleration × step time in speed on each step.
                CurrentVelocity += acceleration * Time.deltaTime;
                return;
            }
        }
        if (m_target.gameObject.activeInHierarchy)
        {
            // The look vector runs from the target to the device, and Slerp closes speedRotation ×
            // step time of the remaining angle.
            rotation = Quaternion.LookRotation(-m_target.position + thisTrans.position, Vector3.forward);
            rotation.x = 0;
            rotation.y = 0;
            thisTrans.rotation = Quaternion.Slerp(thisTrans.rotation, rotation, (speedRotation * Time.deltaTime));
        }
        else
        {
            // A target that has become inactive is not replaced; the device flies on and speeds
            // up.
            CurrentVelocity += acceleration * Time.deltaTime;
        }
    }

    IEnumerator WaitFindTarget()
    {
        CurrentVelocity = initialVelocity;
        m_target = null;
        check = false;
        // The search runs once, after this delay. Objects that appear later are not considered
        // until FindTarget is called again.
        yield return new WaitForSeconds(delayFindTarget);
        targetEnemy = GameObject.FindGameObjectsWithTag(tagNameTarget);
        float distance = Mathf.Infinity;
        Vector3 position = transform.position;
        // Only objects inside the viewport, widened by 0.04 on each side and in front of the
        // camera, compete. The one with the smallest squared distance wins.
        foreach (GameObject od in targetEnemy)
        {
            Vector3 objPositionInScreen = Camera.main.WorldToViewportPoint(od.transform.position);
            if (objPositionInScreen.x > -0.04 && objPositionInScreen.x < 1.04f && objPositionInScreen.y > -0.04 && objPositionInScreen.y < 1.04f && objPositionInScreen.z > 0)
            {
                Vector3 diff = od.transform.position - position;
                float curDistance = diff.sqrMagnitude;
                if (curDistance < distance && od != null && od.gameObject.activeInHierarchy)
                {
                    m_target = od.transform;
                    distance = curDistance;
                }
            }
        }
        // The lock lasts durationFind seconds, after which the target is cleared.
        yield return new WaitForSeconds(durationFind);
        m_target = null;
        check = true;
    }

    public void FindTarget()
    {
        StartCoroutine(WaitFindTarget());
    }

}
