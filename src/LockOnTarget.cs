/*
 * Turns m_ubhShotCtrl about Z toward a target found by tag, limited to an angle window. Update
 * eases the rotation every frame. FindTarget is hooked to the playerDie event while the component
 * is enabled; it looks the target up again or refreshes the stored angles.
 */
using UnityEngine;
using Sirenix.OdinInspector;
using SkyGameKit;

public class LockOnTarget : MonoBehaviour
{
	// Target transform to check the angle. 
	public Transform m_targetTransform = null;

	// UbhShotCtrl transform to set childs.
	public Transform m_ubhShotCtrl = null;

    // Angle of from this transform to target transform (or player object). 
    [Range(-360.0f, 360.0f)]public float m_angle = 0.0f;
    /// <summary>
    /// Holds the last angle that fell inside m_angle_max; while the target is outside the window,
    /// Update keeps aiming at this angle.
    /// </summary>
    [HideInInspector]public float last_m_angle = 0.0f;

    public float speed = 0.05f;

    // Whether to set the target transform (or player object) from the transform tag string. 
    public bool m_setTargetFromTag = true;

    
    public string m_targetTagName = "Player";
    // When using m_setTargetFromTag. 

    [MinMaxSlider(-360.0f, 360.0f, true)]public Vector2 m_angle_max = new Vector2(0.0f, 360.0f);

    #region UNITY
    void OnEnable()
    {
        if (UIStatePlayInGame.Instance != null)
            UIStatePlayInGame.Instance.playerDie += FindTarget;
    }
    void OnDisable()
	{
		// With the target cleared, nothing is aimed after re-enabling until FindTarget runs or a
		// target is assigned.
		m_targetTransform = null;
		if (UIStatePlayInGame.Instance != null)
			UIStatePlayInGame.Instance.playerDie -= FindTarget;
	}

	void Update()
	{
		if( m_targetTransform != null ) {
			m_angle = UbhUtil.GetAngleFromTwoPosition(transform, m_targetTransform, UbhUtil.AXIS.X_AND_Y);
            if ( m_angle >= m_angle_max.x && m_angle < m_angle_max.y) {
                if ( m_ubhShotCtrl != null )
                {
                    // The lerp fraction uses fixedDeltaTime, so it is the same on every frame:
                    // speed 0.05 with a 0.02 s step gives 0.001 of the remaining turn per frame.
                    m_ubhShotCtrl.rotation = Quaternion.Lerp(m_ubhShotCtrl.rotation, Quaternion.Euler(Vector3.forward * m_angle), speed * Time.fixedDeltaTime);
                }
                last_m_angle = m_angle;
            } else 
            {
                if ( m_ubhShotCtrl != null ) m_ubhShotCtrl.rotation = Quaternion.Lerp(m_ubhShotCtrl.rotation, Quaternion.Euler(Vector3.forward * last_m_angle), speed * Time.fixedDeltaTime);
            }
		}
	}

	public void FindTarget()
	{
		if( m_targetTransform == null && m_setTargetFromTag )
		{
			m_targetTransform = UbhUtil.GetTransformFromTagName(m_targetTagName, false);

			if( m_targetTransform != null )
			{
				// Set the angle. 
				m_angle = UbhUtil.GetAngleFromTwoPosition(transform, m_targetTransform, UbhUtil.AXIS.X_AND_Y);
                last_m_angle = m_angle;
			}
		}
        else if( m_targetTransform == null ) return;
        else if( !m_targetTransform.gameObject.activeInHierarchy )
        {
            // An inactive target is replaced by a tag lookup even when m_setTargetFromTag is
            // false, and this branch does not refresh the angles.
            m_targetTransform = UbhUtil.GetTransformFromTagName(m_targetTagName, false);
        } else 
        {
            m_angle = UbhUtil.GetAngleFromTwoPosition(transform, m_targetTransform, UbhUtil.AXIS.X_AND_Y);
            if( m_angle >= m_angle_max.x && m_angle < m_angle_max.y ) last_m_angle = m_angle;
        }
    }
	#endregion // UNITY
}
