/*
 * Turns one assigned particle object on or off by setting its active state.
 */
using DarkTonic.MasterAudio;
using UnityEngine;

public class AnimationUsungBoss2Controll : MonoBehaviour
{
    public GameObject particle;

    public void PlayParticle()
    {
        particle.SetActive(true);
    }

    public void StopParticle()
    {
        particle.SetActive(false);
    }
}
