/*
 * Steers a homing missile around the z axis. Each enable resets speed and, after delayFinTarget,
 * locks onto the nearest active on-screen object tagged tagNameTarget. FixedUpdate turns toward
 * that target for durationFind seconds, then drops it and only raises CurrentVelocity. The script
 * changes rotation and CurrentVelocity only; it never moves the transform itself.
 */
using System.Collections;
using UnityEngine;
using Sirenix.OdinInspector;

public class MissileHommingCtrl : MonoBehaviour
{
    public float durationFind = 5f;
    public float delayFinTarget;
    /// <summary>
    /// The inspector offers only the entries listed in ValueTagTarget.
    /// </summary>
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
    private float _currentVelocity;
    public float CurrentVelocity
    {
        get { return _currentVelocity; }
        set { _currentVelocity = value; }
    }
    /// <summary>
    /// check is false during the search and lock phase and becomes true once durationFind has
    /// ended.
    /// </summary>
    private bool check;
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
        // FixedUpdate first runs after Start, so thisTrans is set before Moving uses it.
        thisTrans = transform;
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        if (this.gameObject.activeInHierarchy)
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
                // Before a target is found, the missile turns toward world down. Zeroing x and y
                // keeps only the rotation about z, which keeps the turn in the 2D plane.
                rotation = Quaternion.LookRotation(-Vector3.up, Vector3.forward);
                rotation.x = 0;
                rotation.y = 0;
                // The Slerp factor is speedRotation times the step time. For example, 5 × 0.02
                // closes about a tenth of the remaining angle on each physics step.
                thisTrans.rotation = Quaternion.Slerp(thisTrans.rotation, rotation, (speedRotation * Time.deltaTime));
                return;
            }
            else
            {
                // After the search window, the heading is frozen and speed grows by acceleration
                // every second.
                CurrentVelocity += acceleration * Time.deltaTime;
                return;
            }
        }
        if (m_target.gameObject.activeInHierarchy)
        {
            // The look vector points from the target back to the missile, the same sign convention
            // as the idle case.
            rotation = Quaternion.LookRotation(-m_target.position + thisTrans.position, Vector3.forward);
            rotation.x = 0;
            rotation.y = 0;
            thisTrans.rotation = Quaternion.Slerp(thisTrans.rotation, rotation, (speedRotation * Time.deltaTime));
        }
        else
        {
            // If the locked target is deactivated, the missile keeps its heading, speeds up and
            // does not pick a new target.
            CurrentVelocity += acceleration * Time.deltaTime;
        }
    }

    public void FindTarget()
    {
        StartCoroutine(Wait());
    }

    IEnumerator Wait()
    {
        // The speed and lock are reset at once, before the delay.
        CurrentVelocity = initialVelocity;
        m_target = null;
        check = false;
        yield return new WaitForSeconds(delayFinTarget);
        targetEnemy = GameObject.FindGameObjectsWithTag(tagNameTarget);
        float distance = Mathf.Infinity;
        Vector3 position = transform.position;
        foreach (GameObject od in targetEnemy)
        {
            Vector3 objPositionInScreen = Camera.main.WorldToViewportPoint(od.transform.position);
            if (objPositionInScreen.x > -0.04 && objPositionInScreen.x < 1.04f && objPositionInScreen.y > -0.04 && objPositionInScreen.y < 1.04f && objPositionInScreen.z > 0)
            {
                Vector3 diff = od.transform.position - position;
                // Squared distance ranks targets the same way as real distance, without a square
                // root.
                float curDistance = diff.sqrMagnitude;
                if (curDistance < distance && od != null && od.gameObject.activeInHierarchy)
                {
                    m_target = od.transform;
                    distance = curDistance;
                }
            }
        }
        // The lock is held for durationFind seconds, after which the missile stops turning.
        yield return new WaitForSeconds(durationFind);
        m_target = null;
        check = true;
    }
}
