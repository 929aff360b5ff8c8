/*
 * Runs a shield skill each time the object is enabled. It spawns a damaging shield under parent,
 * turns off the player's hit collider, and after 1.5 s flies parent off the top of the screen and
 * back in from the bottom twice. Each flight is nested in the completion callback of the step
 * before it, so the steps run strictly in order. The collider comes back and the shield is
 * despawned about 7.8 s after enable (1.5 + 0.8 + 0.7 + 1 + 1.5 + 0.8 + 1.5).
 */
using DG.Tweening;
using PathologicalGames;
using SkyGameKit;
using UnityEngine;

public class GunSkillF86 : MonoBehaviour
{
    public GameObject shield;
    public Transform parent;
    public PlayerController playerController;
    public PlayerStats playerStats;
    public PlayerHealth playerHealth;


    private void OnEnable()
    {
        // This local variable shadows the shield field: the field is the prefab, and the local is
        // the spawned instance.
        Transform shield = PoolManager.Pools["ItemPool"].Spawn(this.shield, transform.position, Quaternion.identity);
        shield.GetComponent<BulletSkillF86TakeDame>().power = playerStats.GetHittingSkillDamage();
        shield.SetParent(parent);
        playerHealth.GetComponent<CircleCollider2D>().enabled = false;
        this.Delay(1.5f, () =>
         {
             // Movement input is locked for the duration of each flight and released between
             // flights.
             playerController.LockMove = true;
             parent.DOMoveY(11, 0.8f)
             .SetEase(Ease.InQuad)
             .OnComplete(() =>
             {
                 // After leaving at y 11, parent is moved to y -11 (with x reset to 0) so it
                 // re-enters from below.
                 parent.position = new Vector3(0, -11, 0);
                 parent.DOMoveY(-4, 0.7f)
                 .SetEase(Ease.OutQuad)
                 .OnComplete(() =>
                 {
                     playerController.LockMove = false;
                     this.Delay(1, () =>
                     {
                         playerController.LockMove = true;
                         parent.DOMoveY(11, 1.5f)
                        .SetEase(Ease.InQuad)
                        .OnComplete(() =>
                        {
                            parent.position = new Vector3(0, -11, 0);
                            // The second pass ends at y 0, whereas the first ended at y -4.
                            parent.DOMoveY(0, 0.8f)
                            .SetEase(Ease.OutQuad)
                            .OnComplete(() =>
                            {
                                playerController.LockMove = false;
                                this.Delay(1.5f, () => {
                                    playerHealth.GetComponent<CircleCollider2D>().enabled = true;
                                    // The shield is despawned only if the pool still counts it as
                                    // spawned.
                                    if (PoolManager.Pools["ItemPool"].IsSpawned(shield))
                                    { 
                                        PoolManager.Pools["ItemPool"].Despawn(shield);
                                    }
                                });
                            });
                        });
                     });
                 });
             });
         });
    }
}
