/*
 * On every enable, calls SpawnExplosion with planeSupport once for each entry in pos, at that
 * position with no rotation; an empty pos spawns nothing.
 */
using DarkTonic.MasterAudio;
using PathologicalGames;
using UnityEngine;
using SkyGameKit;

public class BulletSkillP51Controller : MonoBehaviour
{
    public GameObject planeSupport;
    public Vector3[] pos;

    void OnEnable()
    {
        ActiveSkill();
    }

    private void ActiveSkill()
    {
      
        for (int i = 0; i < pos.Length; i++)
        {
            this.planeSupport.SpawnExplosion(pos[i],Quaternion.identity);
        }
    }
}
