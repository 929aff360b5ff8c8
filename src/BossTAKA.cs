/*
 * Boss enemy whose scripted actions set Spine animations, blink a laser gun, jump to a position,
 * offset its skeleton, and rise 25 units before dying. ActiveBaseDie decides whether the
 * overridden Die reaches the base death.
 */
using System.Collections;
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using DG.Tweening;
using UnityEngine;
using SkyGameKit;
using Spine.Unity;

public class BossTAKA : EnemyParent
{
    public SkeletonAnimation skeletonAnimation;

    public GameObject GunLaser;
    public float timeOn = 1f;
    public float timeOff = 1f;
    bool checkshoot = true;
    bool checkstopshoot = true;
    bool activeBaseDie = true;
    void OnEnable()
    {
        checkshoot = true;
        checkstopshoot = true;
    }

    void OnDisable()
    {
        checkshoot = false;
        checkstopshoot = false;
    }

    [EnemyAction] 
    public void PlaySkeletonAnimation(string NameAnimation)
    {
        skeletonAnimation.AnimationName = NameAnimation;
    }

    [EnemyAction]
    public void ShootLaser()
    {
        StartCoroutine(WaitShoot());
        StartCoroutine(WaitStopShoot());
    }

    IEnumerator WaitShoot()
    {
        while (checkshoot)
        {
            GunLaser.SetActive(true);
            yield return new WaitForSeconds(timeOn);
        }
    }

    IEnumerator WaitStopShoot()
    {
        while (checkstopshoot)
        {
            GunLaser.SetActive(false);
            // With timeOn 1 and timeOff 1, the gun is switched off at 0, 2, 4 s and on at 0, 1, 2,
            // 3 s; both coroutines start in the same call, so at t=0 the gun ends up off.
            yield return new WaitForSeconds(timeOff + timeOn);
        }
    }
    
    [EnemyAction]
    public void FlashPointMove(Vector3 pos)
    {
        RemoveTween();
        transform.position = pos;
    }
    
    [EnemyAction]
    public void SetActiveAnim(Vector3 pos)
    {
        skeletonAnimation.transform.localPosition = pos;
    }

    [EnemyAction]
    public void MoveDie()
    {
        // The tween is relative to the current position and lasts 5 s; its callback calls base.Die
        // directly, so it kills the boss even when activeBaseDie is false.
        transform.DOMoveY(25, 5f).SetRelative().OnComplete(() =>
        {
            base.Die(EnemyKilledBy.Player);
        });
    }
    [EnemyAction]
    public void ActiveBaseDie(bool isActive)
    {
        this.activeBaseDie = isActive;
    }
    public override void Die(EnemyKilledBy type = EnemyKilledBy.Player)
    {
        if(activeBaseDie) base.Die(type);
    }
}
