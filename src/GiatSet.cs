using DarkTonic.MasterAudio;
using SkyGameKit;
using UnityEngine;

/// <summary>
/// A lightning strike that stays untagged and hidden after Restart. ActiveThunder tags it Enemy,
/// shows the hitbox and particles, and plays the lightning sound. It then dies once the particle
/// system's main duration has passed.
/// </summary>
public class GiatSet : EnemyEx
{
    public ParticleSystem particle;

    public override void Restart()
    {
        base.Restart();
        gameObject.tag = "Default";
        particle.gameObject.SetActive(false);
        boxEnemy.SetActive(false);
    }
    [EnemyAction]
    public void ActiveThunder()
    {
        gameObject.tag = "Enemy";
        boxEnemy.SetActive(true);
        particle.gameObject.SetActive(true);
        var total = particle.main.duration;
        this.Delay(total, () =>
        {
            particle.gameObject.SetActive(false);
            Die();
        });
        MasterAudio.PlaySound("Sfx_Lighting");
    }
}
