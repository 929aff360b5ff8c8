/*
 * Base for boss-fight camera sequences: holds player, wingman, camera and boss references, a
 * lockParts flag, and empty virtual StartFight and ActivePart hooks.
 */
using DG.Tweening;
using MoreMountains.Tools;
using Spine;
using Spine.Unity;
using TwoPlayersGame;
using UnityEngine;

public class CameraBossEvent : MonoBehaviour
{
    [Header("Object In Game")]
    public Transform playerObject;
    public Transform wingmanObject;
    public Camera cameraObject;
    public Transform bossObject;
    
    public bool lockParts = true;

    public virtual void StartFight()
    {
    }

    public virtual void ActivePart(int indexPart)
    {
    }
}
