/*
 * Looks up a wave's name, power and play time by id and chapter and returns them as a WaveInfo, or
 * null when the sheet has no such row.
 */
using MoreMountains.Tools;
using UnityEngine;

public class WaveInfoWrapper
{
    public static WaveInfo GetWaveInfo(string id, int chapter)
    {
        // The key is the id followed by "_C" and the chapter, so id "W1" in chapter 3 gives
        // "W1_C3".
        string nameTemp = string.Format("{0}_C{1}", id, chapter);
        if(!WaveInfoSheet.GetDictionary().ContainsKey(nameTemp))
        {
            return null;
        }

        WaveInfo obj = new WaveInfo(WaveInfoSheet.Get(nameTemp).name, WaveInfoSheet.Get(nameTemp).power
                                    , WaveInfoSheet.Get(nameTemp).playTime);
        return obj;
    }
}


public class WaveInfo
{
    public string name;
    public float power;
    public float playTime;

    public WaveInfo(string name, float power , float time)
    {
        this.name = name;
        this.power = power;
        this.playTime = time;
    }

}
