/*
 * Absorbs player bullets: anything tagged PlayerBullet that enters the trigger has its BulletCore
 * explode and its object deactivated.
 */
using UnityEngine;
using SkyGameKit;

public class EnemyShield : MonoBehaviour
{
    BulletCore bullet;
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "PlayerBullet")
        {
            bullet = collision.GetComponent<BulletCore>();
            bullet.Explosion();
            collision.gameObject.SetActive(false);
        }
    }
}
