/*
 * Keeps a health bar at its starting local offset from a target in world space, always unrotated.
 */
using UnityEngine;

public class PosBarHp : MonoBehaviour
{
    public Vector3 offset;
    public Transform target;
    void Start()
    {
        offset = this.transform.localPosition;
    }

    void Update()
    {
        transform.position = target.position + offset;
        transform.rotation = Quaternion.identity;
    }
}
