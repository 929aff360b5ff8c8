/*
 * Tank boss that overrides HP handling, sets Spine animations, calls SpawnExplosion on a timer and
 * changes one shot's delay. Setting CurrentHP at zero or below hides the HP bar, dies, counts a
 * boss kill and drops money. Any other value scales the progress bar and shows the HP bar.
 * PoolVetXeTang starts an endless coroutine that, every timeDelay seconds, uses a random VetxeTang
 * entry at point1 and another at point2.
 */
using System.Collections;
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using DG.Tweening;
using UnityEngine;
using SkyGameKit;
using Spine.Unity;
using Random = UnityEngine.Random;

public class BossTank : EnemyParent
{
    private Vector2 lasPosTank;
    public GameObject[] VetxeTang;
    public SkeletonAnimation skeletonAnimation;
    public Transform point1;
    public Transform point2;
    public float timeDelay = 0.7f;
    public override long CurrentHP
    {
        get { return _currentHP; }
        set
        {
            _currentHP = value;
            // While pooled, the value is stored but no death, count or bar update happens.
            if (State != EnemyState.Pooled)
            {
                if (_currentHP <= 0)
                {

                    if (BarHp != null)
                    {
                        BarHp.SetActive(false);
                    }
                    Die(EnemyKilledBy.Player); 
                    PersistentSingleton<GameStatistic>.Instance.enemyBossKilledNumber++;
                    DropMoney();

                }
                else
                {
                    //xu ly progess hp
                    if (ProgessHp != null)
                    {
                        // Bar width is the HP fraction: 500 of 1000 start HP gives an x scale of
                        // 0.5, with y and z kept.
                        ProgessHp.transform.localScale = new Vector3((float)CurrentHP / startHP, ProgessHp.transform.localScale.y, ProgessHp.transform.localScale.z);
                    }
                    if (BarHp != null)
                    {
                        BarHp.SetActive(true);
                    }


                }
            }
        }
    }

    [EnemyAction]
    public void PlaySkeletonAnimation(string NameAnimation)
    {
        skeletonAnimation.AnimationName = NameAnimation;
    }

    [EnemyAction]
    public void PoolVetXeTang()
    {
        StartCoroutine(Wait());
    }

    IEnumerator Wait()
    {
        while (true)
        {
            yield return new WaitForSeconds(timeDelay);
            if (VetxeTang != null)
            {
                VetxeTang[UnityEngine.Random.Range(0, VetxeTang.Length)].SpawnExplosion(point1.position,Quaternion.identity); 
                VetxeTang[UnityEngine.Random.Range(0, VetxeTang.Length)].SpawnExplosion(point2.position,Quaternion.identity); 
            }
        }
    }

    private void OnDisable()
    {
        StopCoroutine(Wait());
    }

    [EnemyAction]
    public void ChangeFireRate(float timeFireRate = 3)
    {
        // Only the second entry of m_shotList is changed, so the list needs at least two shots.
        ubhShotCtrl.m_shotList[1].m_afterDelay = timeFireRate;
    }
}
