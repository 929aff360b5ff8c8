/*
 * Singleton that holds public counters for enemies and money drops, which are never changed here;
 * on Start it subscribes StateLevel to LevelManager state changes, and StateLevel checks only for
 * the Victory state.
 */
using MoreMountains.Tools;
using SkyGameKit;
using UnityEngine;

public class DemEnemy : SgkSingleton<DemEnemy>
{
    public int totalEnemyEasy = 0;
    public int totalEnemyMedium = 0;
    public int totalEnemyHard = 0;
    public int numberMoneyDrop = 0;
    // Start is called before the first frame update
    void Start()
    {
        SgkSingleton<LevelManager>.Instance.OnStateChange += StateLevel;
    }

    void StateLevel()
    {
        if (SgkSingleton<LevelManager>.Instance.State == LevelState.Victory)
        {
        }
    }
}
