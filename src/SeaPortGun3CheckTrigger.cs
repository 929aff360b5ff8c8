/*
 * Hit receiver that runs the base trigger handling, then flips bossSeaPort.directV whenever an
 * enemy with the left or right Gun2 ID enters it. Each entry flips it once, so two Gun2 entries in
 * a row restore the original direction.
 */
using DarkTonic.MasterAudio;
using UnityEngine;

public class SeaPortGun3CheckTrigger : EnemyHitDame
{
    public BossSeaPort bossSeaPort;

    private EnemyBehavior enemy;
    private string ID_BossSeaPort_Gun2_Right = "BossSeaPort_Gun2_Right";
    private string ID_BossSeaPort_Gun2_Left = "BossSeaPort_Gun2_Left";
    
    protected override void OnTriggerEnter2D(Collider2D col)
    {
        base.OnTriggerEnter2D(col);
        if (col.CompareTag("Enemy"))
        {
            var child = col.GetComponent<EnemyHitDame>();
            if (child != null)
            {

                enemy = child.enemyBehavior;
                if (enemy.id == ID_BossSeaPort_Gun2_Left || enemy.id == ID_BossSeaPort_Gun2_Right)
                {
                    bossSeaPort.directV = !bossSeaPort.directV;
                }
            }
        }
    }
}
