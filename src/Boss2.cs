/*
 * Exposes enemy actions that set Spine animation names, one for the main skeleton and one that
 * switches both bomb skeletons to "open" together.
 */
using SkyGameKit;
using Spine.Unity;
using UnityEngine;

public class Boss2 : EnemyParent
{
    public SkeletonAnimation skeletonAnimationBom1;
    public SkeletonAnimation skeletonAnimationBom2;
    public SkeletonAnimation skeletonAnimation;

    [EnemyAction]
    public void PlaySkeletonAnimation(string NameAnimation)
    {
        skeletonAnimation.AnimationName = NameAnimation;
    }

    [EnemyAction]
    public void DropBomb()
    {
        skeletonAnimationBom1.AnimationName = "open";
        skeletonAnimationBom2.AnimationName = "open";
    }
}
