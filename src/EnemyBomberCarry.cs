/*
 * Shows two carried bomb objects on an enemy; the homing action hides them and fires its bullet.
 * Disabling the enemy shows them again so a reused enemy starts with both visible.
 */
using SkyGameKit;
using UnityEngine;

public class EnemyBomberCarry : EnemyEx
{
    private void OnDisable()
    {
        if (this.bom1 && this.bom2 != null)
        {
            this.bom1.SetActive(true);
            this.bom2.SetActive(true);
        }
    }

    [EnemyAction]
    public void ShotHoming()
    {
        if (this.bom1 && this.bom2 != null)
        {
            this.bom1.SetActive(false);
            this.bom2.SetActive(false);
            this.ShotBullet();
        }
    }

    public GameObject bom1;

    public GameObject bom2;
}
