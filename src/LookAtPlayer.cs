/*
 * Turns its own transform toward a tagged target, Player by default, about the z axis, easing at
 * speed per second. The target is looked up on enable and on each playerDie event from
 * UIStatePlayInGame, and replaced only when missing or inactive. Unlike LookAtAxisY, turning
 * starts with no FindTarget call.
 */
using SkyGameKit;
using UnityEngine;
public class LookAtPlayer : MonoBehaviour
{
    Quaternion newRotation = new Quaternion();
    Transform thisTrans = null;
    public Transform m_targetTransform = null;
    public string m_targetTagName = "Player";
    public float speed = 2f;

    private void OnEnable()
    {
        FindTarget();
        if (UIStatePlayInGame.Instance != null)
        {
            UIStatePlayInGame.Instance.playerDie += FindTarget;
        }
    }
    private void OnDisable()
    {
        if (UIStatePlayInGame.Instance != null)
        {
            UIStatePlayInGame.Instance.playerDie -= FindTarget;
        }
    }
    void Start()
    {
        // Cached in Start, which runs before the first Update that reads it.
        thisTrans = this.transform;
    }
    void Update()
    {
        if (m_targetTransform != null)
        {
            // Zeroing x and y after LookRotation keeps the rotation to the z axis.
            newRotation = Quaternion.LookRotation(m_targetTransform.position - thisTrans.position, Vector3.forward);
            newRotation.x = 0.0f;
            newRotation.y = 0.0f;
            thisTrans.rotation = Quaternion.Slerp(thisTrans.rotation, newRotation, Time.deltaTime * speed);
        }
    }
    void FindTarget()
    {
        if (m_targetTransform == null || !m_targetTransform.gameObject.activeInHierarchy)
        {
            m_targetTransform = UbhUtil.GetTransformFromTagName(m_targetTagName, false);
        }
    }
}
