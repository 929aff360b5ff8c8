/*
 * Sweeps the object back and forth along its own up axis between the camera's left and right
 * edges, each shifted by an offset. OnEnable picks the starting direction from the side of x = 0
 * the object is on, and Update flips the direction when the object reaches an edge while still
 * heading outward.
 */
using SkyGameKit;
using UnityEngine;

public class LaserNoel : MonoBehaviour
{
    public Vector2 bottomLeftOffset;
    public Vector2 topRightOffset;
    public float speed = 2;

    Vector2 bottomLeft
    {
        get { return SgkCamera.bottomLeft + bottomLeftOffset; }
    }
    Vector2 topRight
    {
        get { return SgkCamera.topRight + topRightOffset; }
    }
    bool directV = true;


    void OnEnable()
    {
        if (transform.position.x > 0)
            directV = true;
        else
            directV = false;
       
    }

    // Update is called once per frame
    void Update()
    {
        // vx is the world x component of the current motion. The flip happens only while the
        // object is heading past an edge, so it does not flip again on the way back.
        float vx = (directV ? 1 : -1) * transform.up.x;
        if ((transform.position.x >= topRight.x && vx > 0) || (transform.position.x <= bottomLeft.x && vx < 0))
        {
            directV = !directV;
        }
        transform.Translate(Vector3.up * (directV ? 1 : -1) * Time.deltaTime * speed);
    }
}
