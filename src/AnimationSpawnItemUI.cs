/*
 * Plays a burst of twelve pooled item sprites that scatter from a point and then fly to a target,
 * with one sound per burst. The TypeItem value indexes both itemPools and nameSoundItemPools, so
 * the enum and both arrays must stay in the same order.
 */
using System.Collections;
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using DG.Tweening;
using ItchyOwl.ObjectPooling;
using MoreMountains.Tools;
using UnityEngine;

public class AnimationSpawnItemUI : Singleton<AnimationSpawnItemUI>
{
    [Header("Item Pool")]
    public Transform[] itemPools;

    public enum TypeItem
    {
        ItemGold,
        ItemGem,
        ItemBell,
        ItemEnergy
    }

    public string[] nameSoundItemPools;

    public void PoolItem(TypeItem typeItem, Vector3 posSpawn)
    {
        StartCoroutine(TimerPoolItem(typeItem, posSpawn));
    }

    protected override void Awake()
    {
        base.Awake();
        for (var i = 0; i < itemPools.Length; i++)
        {
            // Pre-creates 12 instances per prefab, matching the 12 spawned per burst.
            ItchyOwl.ObjectPooling.GameObjectPooler.Prefabricate(itemPools[i].gameObject, 12, transform);
        }
    }

    IEnumerator TimerPoolItem(TypeItem typeItem, Vector3 posSpawn)
    {
        yield return null;
        int indexItem = (int)typeItem;
        for (var i = 0; i < 12; i++)
        {
            // Copy of i for the closures; clone 11 waits 0.1 + 0.05 × 11 = 0.65 s after
            // scattering, so the clones leave one by one.
            int delayIndex = i;
            GameObject clone = ItchyOwl.ObjectPooling.GameObjectPooler.Spawn(itemPools[indexItem].gameObject,
                transform);
            // Random scatter within ±2 on x and ±1.5 on y; z becomes 0.
            Vector3 posEndMove = new Vector3(posSpawn.x + Random.Range(-2.0f, 2.0f),
                posSpawn.y + Random.Range(-1.5f, 1.5f));
            clone.transform.position = posSpawn;
            clone.transform.DOMove(posEndMove, 0.2f).SetEase(Ease.InQuad).onComplete = () =>
            {
                clone.transform.DOMoveY(-0.1f, 0.05f).SetDelay(0.1f + (0.05f * delayIndex)).SetRelative()
                    .SetEase(Ease.InOutSine).onComplete =
                    () =>
                    {
                        // Each clone flies to the pool prefab's own position and is then returned
                        // to the pool.
                        clone.transform.DOMove(itemPools[indexItem].transform.position, 0.75f).SetEase(Ease.InOutSine).onComplete =
                            () =>
                            {
                                RecyclePool(clone);
                            };
                    };
            };
        }
        MasterAudio.PlaySound(nameSoundItemPools[indexItem]);
    }

    void RecyclePool(GameObject itemPool)
    {
        GameObjectPooler.Recycle(itemPool);
    }
}
