/*
 * When enabled, waits delayShot seconds, hides the parent bullet's hitbox and avatar, and plays
 * the Spine animation once on track 0. One frame later it invokes eventFired and activates every
 * child bullet with the parent's power. After durationAnim it hides the children and deactivates
 * the parent object, and OnDisable then restores the avatar and hitbox so the pattern can be
 * enabled again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;
using UnityEngine.Events;

public class BulletFlowerPattern : MonoBehaviour
{
    public SkeletonAnimation spinePattern;
    public float delayShot = 1;
    public float durationAnim = 2;
    public string nameAnim = "animation";
    public BulletBehavior bulletParent;
    public BoxCollider2D boxHitParent;
    public Transform avatarBulletParent;
    public BulletBehavior[] bulletChilds;
    public UnityEvent eventFired;
    // Start is called before the first frame update
    void Start()
    {
        // Clears the cached skeleton data and reinitializes the animation, so the skeleton is
        // rebuilt from the asset before the first shot.
        spinePattern.SkeletonDataAsset.Clear();
        spinePattern.Initialize(true);
    }
    void OnEnable()
    {
        StartCoroutine(CoroutineFire());
    }

    IEnumerator CoroutineFire()
    {
        yield return new WaitForSeconds(delayShot);
        boxHitParent.enabled = false;
        avatarBulletParent.gameObject.SetActive(false);
        spinePattern.AnimationState.SetAnimation(0, nameAnim, false);
        yield return null;
        eventFired.Invoke();
        for (int i = 0; i < bulletChilds.Length; i++)
        {
            bulletChilds[i].power = bulletParent.power;
            bulletChilds[i].gameObject.SetActive(true);
        }
        yield return new WaitForSeconds(durationAnim);
        for (int i = 0; i < bulletChilds.Length; i++)
        {
            bulletChilds[i].gameObject.SetActive(false);
        }
        // Deactivating the parent also disables this component, which runs OnDisable below.
        transform.parent.gameObject.SetActive(false);
    }

    void OnDisable()
    {
        avatarBulletParent.gameObject.SetActive(true);
        for (int i = 0; i < bulletChilds.Length; i++)
        {
            bulletChilds[i].gameObject.SetActive(false);
        }
        boxHitParent.enabled = true;
    }
}
