// Stand-in for the reflective laser asset (global ReflectiveLaser): each frame it casts its beam from
// its position along its up axis with Physics2D.Raycast and raises onHit with what the beam touches.
using System;
using UnityEngine;

public class LaserHitInfo
{
    public Collider2D collider;
    public Vector2 point;
}

public class ReflectiveLaser : MonoBehaviour
{
    public float maxLength = 20f;

    public event Action<LaserHitInfo> onHit;

    private void Update()
    {
        RaycastHit2D hit = Physics2D.Raycast(transform.position, transform.up, maxLength);
        if (hit.collider != null && onHit != null) onHit(new LaserHitInfo { collider = hit.collider, point = hit.point });
    }
}
