using UnityEngine;

namespace SkyGameKit
{
    /// <summary>
    /// The kit's player movement component: the plane moves as far as the player's drag (a finger,
    /// or the mouse) moves, kept within the camera's bounds (SgkCamera); a drag moves nothing while
    /// LockMove is set.
    /// </summary>
    public class PlayerController : APlayerMove
    {
        private Vector3 lastPointer;

        private void Update()
        {
            if (!Input.GetMouseButton(0))
            {
                return;
            }
            Vector3 pointer = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            if (!Input.GetMouseButtonDown(0) && !LockMove)
            {
                Vector3 position = transform.position + pointer - lastPointer;
                transform.position = new Vector3(Mathf.Clamp(position.x, SgkCamera.bottomLeft.x, SgkCamera.topRight.x), Mathf.Clamp(position.y, SgkCamera.bottomLeft.y, SgkCamera.topRight.y), position.z);
            }
            lastPointer = pointer;
        }
    }
}
