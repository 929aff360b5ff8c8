/*
 * Calls lockOnTarget.FindTarget on every frame.
 */
using UnityEngine;
public class LockOn : MonoBehaviour
{
    public LockOnTarget lockOnTarget;
    void Update()
    {
        lockOnTarget.FindTarget();
    }
}
