/*
 * Every lifecycle hook here, plus Explosion and both OnHit overloads, is an empty virtual method,
 * so subclasses override only what they need.
 */
using UnityEngine;

/// <summary>
/// ProjectileDataのヒットボックスの基本機能クラス。
/// </summary>
public class HitBoxCore : MonoBehaviour
{
	protected virtual void Awake()
	{

	}

	protected virtual void OnEnable()
	{
		
	}

	protected virtual void OnDisable()
	{

	}

    public virtual void Update()
    {
    }

    public virtual void Explosion()
    {

    }

    public virtual void OnHit( float power ) { }
    public virtual void OnHit( Object objectInput, float power ) { }
}
