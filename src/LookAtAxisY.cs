using SkyGameKit;
using UnityEngine;

/// <summary>
/// Turns targetRotate toward a tagged target, Player by default, about the z axis only. It turns
/// only after FindTarget has been called since the last enable. The target is looked up on enable
/// and each time UIStatePlayInGame raises playerDie. It is replaced only when missing or inactive.
/// The event is unsubscribed on disable.
/// </summary>
public class LookAtAxisY : MonoBehaviour
{
    Quaternion newRotation = new Quaternion();
    public Transform targetRotate;
    public Transform m_targetTransform = null;
    public float speed = 2f;
    public string m_targetTagName = "Player";
    bool isFindTarget;

    private void OnEnable()
    {
        isFindTarget = false;
        FindTargetToTag();
        if (UIStatePlayInGame.Instance != null)
        {
            UIStatePlayInGame.Instance.playerDie += FindTargetToTag;
        }
    }
    private void OnDisable()
    {
        if (UIStatePlayInGame.Instance != null)
        {
            UIStatePlayInGame.Instance.playerDie -= FindTargetToTag;
        }
    }
    void Update()
    {
        if (m_targetTransform != null && isFindTarget)
        {
            // Using forward as the up axis and then zeroing x and y keeps only the z and w parts,
            // so the turn stays in the 2D plane.
            newRotation = Quaternion.LookRotation(m_targetTransform.position - targetRotate.transform.position, Vector3.forward);
            newRotation.x = 0.0f;
            newRotation.y = 0.0f;
            // Eases rather than snaps: at speed 2 and 60 frames per second, each frame covers
            // about 3% of the remaining angle.
            targetRotate.transform.rotation = Quaternion.Slerp(targetRotate.transform.rotation, newRotation, Time.deltaTime * speed);
        }
    }
    public void FindTarget()
    {
        isFindTarget = true;
    }
    void FindTargetToTag()
    {
        if (m_targetTransform == null || !m_targetTransform.gameObject.activeInHierarchy)
        {
            // Leaves the current target alone while it is still active.
            m_targetTransform = UbhUtil.GetTransformFromTagName(m_targetTagName, false);
        }
    }
}
