/*
 * Moves one snake segment to trail its target at a distance equal to its own local y scale. It
 * turns toward the target while the angle lies within m_angle_max, and otherwise toward the last
 * allowed angle.
 */
using Sirenix.OdinInspector;
using UnityEngine;

public class SnakeBody : MonoBehaviour
{
    public float speed = 0.05f;
    public GameObject m_targetTransform;
    [Range(-360.0f, 360.0f)]
    public float m_angle;
    [MinMaxSlider(-360.0f, 360.0f, true)]
    public Vector2 m_angle_max = new Vector2(0f, 360f);

    private float last_m_angle;
    private Transform bodySnake;

    private void Awake()
    {
        bodySnake = transform;
    }

    public void UpdateMoving()
    {
        if (m_targetTransform != null && bodySnake != null)
        {
            Vector3 diff = this.transform.position - m_targetTransform.transform.position;
            // For a target at the origin, a segment at (3, 4) and a y scale of 0.5, the offset
            // becomes (0.6, 0.8) × 0.5 = (0.3, 0.4). A segment on top of its target gets a zero
            // offset.
            diff = diff.normalized * this.transform.localScale.y;
            this.transform.position = diff + m_targetTransform.transform.position;

            m_angle = UbhUtil.GetAngleFromTwoPosition(this.transform, m_targetTransform.transform, UbhUtil.AXIS.X_AND_Y);
            // The range includes its minimum and excludes its maximum. last_m_angle starts at 0
            // until an angle falls inside the range.
            if (m_angle >= m_angle_max.x && m_angle < m_angle_max.y)
            {
                // The blend factor is speed × fixedDeltaTime, for example 0.05 × 0.02 = 0.001. It
                // is the same on every call, whatever the frame time.
                bodySnake.rotation = Quaternion.Lerp(bodySnake.rotation, Quaternion.Euler(Vector3.forward * m_angle), speed * Time.fixedDeltaTime);
                last_m_angle = m_angle;
            }
            else
            {
                bodySnake.rotation = Quaternion.Lerp(bodySnake.rotation, Quaternion.Euler(Vector3.forward * last_m_angle), speed * Time.fixedDeltaTime);
            }
        }
    }
}
