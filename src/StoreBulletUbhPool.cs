/*
 * Maps each aircraft kind and wingman kind to the bullet prefabs and initial pool counts it needs.
 * It fills a bullet pool's initialization list for whatever the player's slots hold. The inspector
 * callback sets each entry's kind to its index, and InsertStoreBulletSlot relies on that by
 * indexing the arrays with a slot's kind value.
 */
using System;
using System.Collections.Generic;
using MoreMountains.Tools;
using Sirenix.OdinInspector;
using UnityEngine;

public class StoreBulletUbhPool : Singleton<StoreBulletUbhPool>
{
    [Serializable]
    public class PoolBullet
    {
        public GameObject prefabBullet;
        /// <summary>
        /// Initial pool size for this prefab, copied into m_initialPoolNum.
        /// </summary>
        public int value = 69;
    }

    [Serializable]
    public class StoreBulletAircraft
    {
        public AircraftKind aircraftKind;
        public PoolBullet[] poolBullets;
    }

    [Serializable]
    public class StoreBulletWingman
    {
        public WingmanKind wingmanKind;
        public PoolBullet[] poolBullets;
    }

    [HideInInspector] public List<int> indexBulletAircraft = new List<int>();
    [HideInInspector] public List<int> indexBulletWingman = new List<int>();

    [OnInspectorGUI("GetKind")]
    public StoreBulletAircraft[] storeBulletAircrafts;

    public StoreBulletWingman[] storeBulletWingmans;

    /// <summary>
    /// Slots 0 to 3 are read from SlotHandler.
    /// </summary>
    int countSlot = 4;

    /// <summary>
    /// Runs on inspector drawing and relabels entry i as kind i, so reordering entries changes
    /// their kinds.
    /// </summary>
    void GetKind() {
        int lengthAircraft = storeBulletAircrafts.Length;
        int lengthWingman = storeBulletWingmans.Length;

        if (lengthAircraft > 0) {
            for (int i = 0; i < lengthAircraft; i++) {
               storeBulletAircrafts[i].aircraftKind =  (AircraftKind)i;
            }
        }

        if (lengthWingman > 0) {
            for (int i = 0; i < lengthWingman; i++) {
                storeBulletWingmans[i].wingmanKind = (WingmanKind)i;
            }
        }


        

    }
     
    public void InsertStoreBulletSlot(UbhObjectPool pool) {

        // Clearing first makes each call reflect only the current slots. Two slots holding the
        // same kind add its prefabs twice.
        indexBulletAircraft.Clear();
        indexBulletWingman.Clear();

        for (int i = 0; i < countSlot; i++) {
            var slot = SlotHandler.Instance.GetSlot(i);

            // Empty slots hold null and are skipped.
            if (slot.aircraftHolding != null) {
                indexBulletAircraft.Add((int)slot.aircraftHolding);
            }

            if (slot.wingmanHolding != null) {
                indexBulletWingman.Add((int)slot.wingmanHolding);
            }
        }

		int lengthSlotAircraft = indexBulletAircraft.Count;
        int lengthSLotWingman = indexBulletWingman.Count;

        #region AIRCRAFT
        if (lengthSlotAircraft > 0) {
            for (int i = 0; i < lengthSlotAircraft; i++) {

                // The kind's integer value selects the entry, so kind value 2 reads entry 2. A
                // value at or beyond the array length throws.
                var store = storeBulletAircrafts[indexBulletAircraft[i]];

                int countObject = store.poolBullets.Length;

                for (int j = 0; j < countObject; j++) {

                    // Entries are only appended, so calling this twice on the same pool lists
                    // every prefab twice.
                    pool.m_initializePoolList.Add(new UbhObjectPool.InitializePool() { m_bulletPrefab = store.poolBullets[j].prefabBullet, m_initialPoolNum = store.poolBullets[j].value });

                }

            }
        }
        #endregion


        #region Wingman
        if (lengthSLotWingman > 0)
        {
            for (int i = 0; i < lengthSLotWingman; i++)
            {

                var store = storeBulletWingmans[indexBulletWingman[i]];

                int countObject = store.poolBullets.Length;

                for (int j = 0; j < countObject; j++)
                {

                    pool.m_initializePoolList.Add(new UbhObjectPool.InitializePool() { m_bulletPrefab = store.poolBullets[j].prefabBullet, m_initialPoolNum = store.poolBullets[j].value });

                }

            }
        }
        #endregion

        Debug.Log("CALLBACK STORE POOL UNI BULLET HELL PLAYER !!! " + this.name);
    }

}
