using UnityEngine;

/// <summary>
/// A bullet: the damage it deals (power) and Explosion, which ends it by hiding it back into its
/// pool.
/// </summary>
public class BulletCore : MonoBehaviour
{
    public int power;

    protected virtual void Awake()
    {
    }

    protected virtual void OnEnable()
    {
    }

    protected virtual void OnDisable()
    {
    }

    public virtual void Explosion()
    {
        gameObject.SetActive(false);
    }
}
