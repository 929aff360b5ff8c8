/*
 * Scrolls a cloud down while CloudManager allows movement, seven times faster when isMoving is
 * false, and wraps it back to y = top once it falls below bot.
 */
using SkyGameKit;
using UnityEngine;

public class Cloud : MonoBehaviour
{
    [SerializeField]
    private float speed = 1f;

    public bool isMoving = true;

    public float top = 20f;
    public float bot = -15f;

    void Update()
    {
        if (CloudManager.Instance.isMoveCloud)
        {
            if (isMoving)
                transform.position += Vector3.down * speed * Time.deltaTime;
            else
                transform.position += Vector3.down * 7 * speed * Time.deltaTime;

            if (transform.position.y < bot)
            {
                transform.position = new Vector3(transform.position.x, top, transform.position.z);
            }
        }
    }
}
