/*
 * Shows a warning effect for the length of its particle system. When that time ends, it moves an
 * assigned enemy to its own position plus an offset and returns itself to "ItemPool". While it is
 * shown, it can slide horizontally to follow the tagged target. For rockets it plays a warning
 * beep once.
 */
using System.Collections;
using DarkTonic.MasterAudio;
using UnityEngine;
using SkyGameKit;

public class WarningRocket : MonoBehaviour
{

    [SerializeField] private bool isFollow;
    private Vector3 followXonly;
    [SerializeField] private float speed = 1.0f;
    public string m_targetTagName = "Player";
    [HideInInspector] public Transform enemySpawnTransform;
    [SerializeField] private Vector3 PosSpawnEnemy;
    public bool isRocket;
     public Transform m_targetTransform;

    private void OnEnable()
    {
        FindTarget();
        ParticleSystem particle = GetComponent<ParticleSystem>();
        // The wait uses the particle system's main duration, so the warning lasts exactly one
        // particle cycle.
        float delay = particle.main.duration;
        this.Delay(delay, () => 
        {
            if(enemySpawnTransform != null)
            {
                // localPosition equals the world position only when this object has no parent.
                // PosSpawnEnemy is added on top of it.
                enemySpawnTransform.position = transform.localPosition + PosSpawnEnemy;
            }
            // The warning is returned only if "ItemPool" spawned it.
            if (PathologicalGames.PoolManager.Pools["ItemPool"].IsSpawned(transform))
            {
                PathologicalGames.PoolManager.Pools["ItemPool"].Despawn(transform); 
            }
        });
        StartCoroutine(Wait());
    }

    IEnumerator Wait()
    {
        yield return new WaitForEndOfFrame();
        // Waiting until the end of the frame lets the beep be skipped if the warning was disabled,
        // or isRocket changed, right after being enabled.
        if(gameObject.activeInHierarchy && isRocket)
        {
            MasterAudio.PlaySound("Sfx_Warning_Rocket Beep");
        }
    }

    private void Update()
    {
         if (isFollow && m_targetTransform != null)
        {
           // Only x follows the target; y and z stay put. At speed 1, a target 3 units away
           // horizontally takes 3 s to line up.
           followXonly = new Vector3(m_targetTransform.position.x, transform.position.y, transform.position.z);
           transform.position = Vector3.MoveTowards(transform.position, followXonly, speed * Time.deltaTime);
        }
    }

    void FindTarget()
    {
        // A new lookup by tag happens only when there is no target or the current one is inactive.
        // Otherwise the previous target is kept across reuse.
        if (m_targetTransform == null || !m_targetTransform.gameObject.activeInHierarchy)
        {
            m_targetTransform = UbhUtil.GetTransformFromTagName(m_targetTagName);
        }
    }
}
