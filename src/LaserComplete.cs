/*
 * Laser beam drawn by a coroutine that rebuilds a LineRenderer every frame from laserStartPosition
 * along its z rotation. In single mode the beam stops at the first hit unless ignoreCollider is
 * set; in reflect mode it bounces off the colliders it hits. StartLaser picks the mode, with
 * single taking priority, and StopLaser clears laserActive and stops the stored coroutine. Hits
 * are reported through OnLaserHitTriggered, with at most one report started per waitHitTrigger
 * interval.
 */
using SkyGameKit;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Sirenix.OdinInspector;

public class LaserComplete : MonoBehaviour
{
    public delegate void LaserHitTriggerHandler(RaycastHit2D hitInfo);
    /// <summary>
    /// Raised with the raycast hit each time a hit report gets past the throttle.
    /// </summary>
    public event LaserHitTriggerHandler OnLaserHitTriggered;

    public bool laserActive;

    #region Particle Laser
    [BoxGroup("Particle Laser", centerLabel: true)]
    public GameObject particleStart;
    [BoxGroup("Particle Laser", centerLabel: false)]
    public GameObject particleMiddle;
    [BoxGroup("Particle Laser", centerLabel: false)]
    public GameObject particleEnd;
    #endregion


    #region Attribute Laser
    [BoxGroup("Attribute Laser", centerLabel: true)]
    public Transform laserStartPosition;
    [BoxGroup("Attribute Laser", centerLabel: false)]
    public LayerMask hittableLayers;
    [BoxGroup("Attribute Laser", centerLabel: false)]
    public int power = 1;
    [BoxGroup("Attribute Laser", centerLabel: false)]
    public float waitHitTrigger = 0.05f;
    [BoxGroup("Attribute Laser", centerLabel: false)]
    public float laserDistance = 8.0f;
    [BoxGroup("Attribute Laser", centerLabel: false)]
    public bool ignoreCollider = false;
    #endregion

    #region Single laser
    [ToggleGroup("isSingleLaser", "Single Laser")]
    public bool isSingleLaser;
    [ToggleGroup("isSingleLaser")]
    public LineRenderer lineRenderSingleLaser;
    #endregion

    #region Reflect laser
    [ToggleGroup("isReflectLaser", "Reflect Laser")]
    public bool isReflectLaser;
    [ToggleGroup("isReflectLaser")]
    public LineRenderer lineRenderReflectLaser;
    #endregion

    private Coroutine laserCoroutineActive;
    private bool waitingForTriggerTime;
    /// <summary>
    /// One reusable wait object, so a hit throttle does not allocate a new one.
    /// </summary>
    private WaitForSeconds waitCoroutineHitTrigger;

    private void Awake()
    {
        // It is built once here, so later changes to waitHitTrigger do not change the throttle
        // length.
        waitCoroutineHitTrigger = new WaitForSeconds(waitHitTrigger);
    }

    public void StartLaser()
    {
        if (isSingleLaser)
        {
            StartSingleLaser();
        }
        else if (isReflectLaser)
        {
            StartReflectLaser();
        }
    }

    [Button(ButtonSizes.Medium)]
    [ToggleGroup("isSingleLaser")]
    [GUIColor(0, 1, 0)]
    private void StartSingleLaser()
    {
        laserActive = true;

        // Starting again overwrites this handle; StopLaser still ends older loops because they
        // also check laserActive.
        laserCoroutineActive = StartCoroutine(DrawSingleLaser());
    }

    [Button(ButtonSizes.Medium)]
    [ToggleGroup("isReflectLaser")]
    [GUIColor(0, 1, 0)]
    private void StartReflectLaser()
    {
        laserActive = true;

        laserCoroutineActive = StartCoroutine(DrawReflectLaser());
    }

    [Button(ButtonSizes.Medium)]
    [GUIColor(1, 0, 0)]
    public void StopLaser()
    {
        laserActive = false;

        if(laserCoroutineActive != null)
        {
            StopCoroutine(laserCoroutineActive);
        }
    }

    IEnumerator HitTrigger (RaycastHit2D hit)
    {
        // The flag is set before the event is raised and cleared after the wait, so hits during
        // the wait are dropped, not queued.
        waitingForTriggerTime = true;

        if(OnLaserHitTriggered != null)
        {
            OnLaserHitTriggered(hit);
        }

        yield return waitCoroutineHitTrigger;

        waitingForTriggerTime = false;
    }

    IEnumerator DrawSingleLaser()
    {
        while (laserActive)
        {
            lineRenderSingleLaser.SetPosition(0, laserStartPosition.position);
            // The direction comes from the z Euler angle only, so the beam follows the start
            // transform's 2D rotation.
            Vector2 dir = DegToVector2(laserStartPosition.rotation.eulerAngles.z);
            RaycastHit2D hit = Physics2D.Raycast(laserStartPosition.position, dir, laserDistance, hittableLayers);

            // With ignoreCollider the beam is always drawn at full length, but a hit within range
            // is still reported.
            if(ignoreCollider)
            {
                lineRenderSingleLaser.SetPosition(1, laserStartPosition.position + (Vector3)dir * laserDistance);
                if (hit.collider && !waitingForTriggerTime)
                {
                    StartCoroutine(HitTrigger(hit));
                }
            }
            else
            {
                if (hit.collider)
                {
                    lineRenderSingleLaser.SetPosition(1, hit.point);

                    if (!waitingForTriggerTime)
                    {
                        StartCoroutine(HitTrigger(hit));
                    }
                }
                else
                {
                    lineRenderSingleLaser.SetPosition(1, laserStartPosition.position + (Vector3)dir * laserDistance);
                }
            }
           
            yield return null;
        }
    }

    IEnumerator DrawReflectLaser()
    {
        while (laserActive)
        {
            // The line is rebuilt from scratch each frame: one start vertex, then each of four
            // passes adds three vertices on a hit or one on a miss.
            int influencePosition = 0;
            int laserReflected = 1;
            int vertexCounter = 1;
            int laserLimit = 5;

            Vector2 laserDirection = DegToVector2(laserStartPosition.rotation.eulerAngles.z);
            Vector2 lastLaserPosition = laserStartPosition.position;

            lineRenderReflectLaser.positionCount = laserReflected;
            lineRenderReflectLaser.SetPosition(influencePosition, lastLaserPosition);

            while (laserReflected < laserLimit)
            {
                RaycastHit2D hit = Physics2D.Raycast(lastLaserPosition, laserDirection, laserDistance, hittableLayers);

                if (hit.collider)
                {
                    laserReflected += 1;
                    vertexCounter = vertexCounter + 3;
                    // A hit writes the segment start and then the hit point twice; for the first
                    // hit the count goes from 1 to 4 and indices 1 to 3 are filled.
                    lineRenderReflectLaser.positionCount = vertexCounter;
                    lineRenderReflectLaser.SetPosition(vertexCounter - 3, lastLaserPosition);
                    lineRenderReflectLaser.SetPosition(vertexCounter - 2, hit.point);
                    lineRenderReflectLaser.SetPosition(vertexCounter - 1, hit.point);

                    // The new origin is moved a hundredth of the normal off the surface, so the
                    // next ray does not hit the same collider at distance zero.
                    lastLaserPosition = hit.point + hit.normal / 100f;
                    laserDirection = Vector2.Reflect(laserDirection, hit.normal);

                    if (!waitingForTriggerTime)
                    {
                        StartCoroutine(HitTrigger(hit));
                    }
                }
                else
                {
                    // On a miss the origin and direction stay the same, so each remaining pass
                    // repeats that ray and adds a vertex at the same end point.
                    laserReflected += 1;
                    vertexCounter += 1;  
                    lineRenderReflectLaser.positionCount = vertexCounter;
                    lineRenderReflectLaser.SetPosition(vertexCounter - 1, lastLaserPosition + laserDirection.normalized * laserDistance);
                }
            }

            // Yielding null redraws the beam once per frame while laserActive stays true.
            yield return null;
        }
    }

    /// <summary>
    /// Converts degrees to a unit vector, for example 90 gives (0, 1) and 0 gives (1, 0).
    /// </summary>
    private Vector2 DegToVector2(float deg)
    {
        float rad = deg * Mathf.Deg2Rad;
        float x = Mathf.Cos(rad);
        float y = Mathf.Sin(rad);

        return new Vector2(x, y);
    }
}
