/*
 * Builds one BoostInfo per BoosterKind name from BoostWrapper when Start runs, and mirrors each
 * into a BoostInfoServer entry in listBoosters, with the id as text. Both lists are filled in the
 * same order, so index i refers to the same boost in each. GetBoost and ChooseBoost index
 * listBoost by the enum's integer value.
 */
using System.Collections.Generic;
using System;
using MoreMountains.Tools;

public class BoostHandler : Singleton<BoostHandler>
{
    List<BoostInfo> listBoost;
    public List<BoostInfoServer> listBoosters;
    public void SetDataForServer()
    {
        listBoosters = new List<BoostInfoServer>();
        // Replaces listBoosters as a whole and reads listBoost, so InitData must have filled
        // listBoost first.
        for (int i = 0, max = listBoost.Count; i < max; i++)
        {
            BoostInfoServer boostData = new BoostInfoServer();
            boostData.id = listBoost[i].id.ToString();
            boostData.numberOfBoost = listBoost[i].numberOfBoost;
            boostData.value = listBoost[i].value;
            listBoosters.Add(boostData);
        }
    }
    /// <summary>
    /// Matches entries by string id, but copies values from listBoost at the same index i; this
    /// relies on both lists sharing their order.
    /// </summary>
    public void UpdateBoostServer(string id)
    {
        for (int i = 0; i < listBoosters.Count; i++)
        {
            if(listBoosters[i].id == id)
            {
                listBoosters[i].id = listBoost[i].id.ToString();
                listBoosters[i].numberOfBoost = listBoost[i].numberOfBoost;
                listBoosters[i].value = listBoost[i].value;
            }
        }
    }
    private void Start()
    {
        InitData();
    }
    void InitData()
    {
        listBoost = new List<BoostInfo>();
        for (int i = 0, max = Enum.GetNames(typeof(BoosterKind)).Length; i < max; i++)
        {
            BoostInfo boost = BoostWrapper.GetBoostInfo(i);
            listBoost.Add(boost);
        }
        SetDataForServer();
    }

    public BoostInfo GetBoost(BoosterKind kind)
    {
        // Lazy initialisation lets a caller reach this before Start has run.
        if (listBoost == null)
            InitData();
        if (kind < 0 || kind > (BoosterKind)listBoost.Count)
        {
            UnityEngine.Debug.LogError("There is no Boost you wanna get");
            return null;
        }
        return listBoost[(int)kind];
    }

    public bool ChooseBoost(BoosterKind kind)
    {
        return listBoost[(int)kind].PrepareToPlay();
    }
}
