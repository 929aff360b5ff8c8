/*
 * Runs the staged camera and movement sequence of a boss fight. Start waits a frame, collects the
 * first spawned player and wingman, hides the player and UI, and calls StartFight. StartFight
 * picks a first-time or repeat intro, then unlocks parts and activates the boss's current
 * compartment. Each part tweens the boss to a new spot and calls CheckZoomNearCamera, which
 * restores the camera zoom and, while the player or wingman is still at intro scale, flies them
 * down into play. Default respawn stays off until the player dies or this object is destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using MoreMountains.Tools;
using Sirenix.OdinInspector;
using SkyGameKit;
using Spine;
using Spine.Unity;
using TwoPlayersGame;
using UnityEngine;
using UnityEngine.Events;
using AnimationState = Spine.AnimationState;

public class CameraBossEventACtrl : CameraBossEvent
{
    public GameObject levelManagerObject;
    private float cacheSizeCameraEventBoss;

    private PlayerHealth playerHealth;
    private PlayerController playerController;
    private PlayerShotManager playerShotManager;
    private PlayerState playerState;
    private PlaneSpineCtrl planeSpineCtrl;

    private SkeletonAnimation skeletonAnimation;
    private Skeleton skeleton;

    public SkeletonAnimation[] skeletonAnimationWingman;
    public Skeleton skeletonWingman;

    private void Awake()
    {
        // Turns off default respawn for this fight; WhenPlayerDie and OnDestroy turn it back on.
        PlayerHealth.useRespawDefeault = false;
        levelManagerObject.transform.position = new Vector3(0, 60, 0);
    }

    void Start()
    {
        UIStatePlayInGame.Instance.playerDieEnd += WhenPlayerDie;

        StartCoroutine(CoroutineStartFight());
    }

    IEnumerator CoroutineStartFight()
    {
        // Yields one frame before reading the spawn lists; index 0 of each list must exist by
        // then.
        yield return null;
        playerObject = SpawnPlayer.Instance.listPlayerUser[0].transform;
        wingmanObject = SpawnPlayer.Instance.listWingmanUser[0].transform;

        playerHealth = playerObject.transform.GetComponentInChildren<PlayerHealth>();
        playerController = playerObject.GetComponent<PlayerController>();
        playerShotManager = playerObject.GetComponent<PlayerShotManager>();
        playerState = playerObject.GetComponent<PlayerState>();
        planeSpineCtrl = playerObject.GetComponentInChildren<PlaneSpineCtrl>();
        // The player's child at index 1 must carry the SkeletonAnimation used for the turn
        // animations.
        skeletonAnimation = playerObject.transform.GetChild(1).GetComponent<SkeletonAnimation>();
        skeleton = skeletonAnimation.Skeleton;


        // The player stays hidden until CheckZoomNearCamera reactivates it during the first part.
        playerObject.gameObject.SetActive(false);
        ZUIManager.Instance.gameObject.SetActive(false);
        StartFight();
    }

    public override void StartFight()
    {
        // Caches the main camera's orthographic size so CheckZoomNearCamera can zoom back to it
        // after the intro sets the size to 32.
        cacheSizeCameraEventBoss = Camera.main.orthographicSize;
        this.Delay(1.5f, () =>
        {
            if (CombatEventManager.Instance.CombatEventBoss.isFistTimeFighting)
            {
                StartFightFirst();
            }
            else
            {
                StartFightSecond();
            }

            // lockParts stays true until this nested delay runs, so earlier ActivePart calls
            // return without effect.
            this.Delay(4.15f, () =>
            {
                lockParts = false;
                ActivePart(CombatEventManager.Instance.CombatEventBoss.currentCompartment);
                
            });
        });
    }

    public override void ActivePart(int indexPart)
    {
        if (lockParts) return; 
        // Only indices 0 to 4 do anything; part 0 starts at once, while the others are scheduled
        // through Delay.
        switch (indexPart)
        {
            case 0:
                GoToPart1();
                break;
            case 1:
                this.Delay(3.5f, GoToPart2);
                break;
            case 2:
                this.Delay(3.5f, GoToPart3);
                break;
            case 3:
                this.Delay(1.5f, GoToPart4);
                break;
            case 4:
                this.Delay(3.5f, GoToPart5);
                break;
        }
    }

    [Button]
    private void MovePlayer(bool left)
    {
        playerController.LockMove = true;
        playerHealth.playerCanTakeDamage = false;
        // Plays the sideways animation, mirrored when left is true, while movement and damage are
        // locked; the delayed callback restores idle, control, damage and planeSpineCtrl.
        skeletonAnimation.AnimationName = "right4";
        skeleton.FlipX = left;
        this.Delay(2.5f, () =>
        {
            playerController.LockMove = false;
            skeletonAnimation.AnimationName = "idle";
            playerHealth.playerCanTakeDamage = true;
            planeSpineCtrl.enabled = true;
        });
    }

    private void MoveWingman(bool left)
    {
        // Collects the wingman's skeletons again on each call; after the loop skeletonWingman
        // holds the last one's skeleton.
        skeletonAnimationWingman = wingmanObject.GetComponentsInChildren<SkeletonAnimation>();
        for (int i = 0; i < skeletonAnimationWingman.Length; i++)
        {
            skeletonWingman = skeletonAnimationWingman[i].Skeleton;
            skeletonAnimationWingman[i].AnimationName = "right4";
            skeletonWingman.FlipX = left;
        }

        this.Delay(2.5f, () =>
        {
            for (int i = 0; i < skeletonAnimationWingman.Length; i++)
            {
                skeletonAnimationWingman[i].AnimationName = "idle";
            }
        });
    }

    private void ChangState2()
    {
        MovePlayer(false);
        MoveWingman(false);
    }

    private void ChangState3()
    {
        MovePlayer(true);
        MoveWingman(true);
    }

    [Button]
    private void StartFightFirst()
    {
        // Zooms out to 32 over 3.5 seconds while the boss descends from y 30 to 14.
        cameraObject.DOOrthoSize(32, 3.5f);
        bossObject.transform.position = new Vector3(0, 30, 0);
        bossObject.localScale = Vector3.one;
        bossObject.DOMoveY(14, 3);
        DOTween.Restart("TiltLeft");

        // Player and wingman start far below the view at scale 15; that non-one scale is what
        // CheckZoomNearCamera checks to play their entry.
        playerObject.transform.position = new Vector3(0, -42, 0);
        playerObject.localScale = Vector3.one * 15;

        wingmanObject.transform.position = new Vector3(0, -42, 0);
        wingmanObject.localScale = Vector3.one * 15;
    }

    [Button]
    private void StartFightSecond()
    {
        // Snaps the zoom to 32 instead of tweening it, and slides the camera up from y -37 to 0
        // over 2 seconds.
        cameraObject.orthographicSize = 32;
        bossObject.transform.position = new Vector3(0, 20, 0);
        bossObject.localScale = Vector3.one;
        bossObject.DOMoveY(14, 3);
        cameraObject.transform.position = new Vector3(0, -37, -10);
        cameraObject.transform.DOMoveY(0, 2);
        DOTween.Restart("TiltLeft");
    }

    [Button]
    private void GoToPart1()
    {
        CheckZoomNearCamera();
        bossObject.DOMove(new Vector3(7, 2.5f, 0), 4);
    }

    [Button]
    private void GoToPart2()
    {
        CheckZoomNearCamera();
        bossObject.DOMove(new Vector3(-7.62f, 2.5f, 0), 4);
        ChangState2();
    }

    [Button]
    private void GoToPart3()
    {
        CheckZoomNearCamera();
        bossObject.DOMove(new Vector3(0f, 11.33f, 0), 4);
        ChangState3();
    }

    [Button]
    private void GoToPart4()
    {
        CheckZoomNearCamera();
        bossObject.DOMove(new Vector3(0, 2f, 0), 4);
    }

    [Button]
    private void GoToPart5()
    {
        // Returns the player's skeleton to a looping idle on track 0 before the last move.
        skeletonAnimation.AnimationState.SetAnimation(0, "idle", true);
        CheckZoomNearCamera();
        bossObject.DOMove(new Vector3(0, -10f, 0), 4);
        bossObject.DOScale(Vector3.one * 1.2f, 3f);
    }

    void CheckZoomNearCamera()
    {
        // Exact float comparison: when the zoom already equals the cached size, only the first
        // shake restarts; otherwise the zoom tweens back over 3 seconds and the second shake
        // restarts after 1 second.
        if (cameraObject.orthographicSize == cacheSizeCameraEventBoss)
        {
            DOTween.Restart("ShakeCameraBoss1");
        }
        else
        {
            cameraObject.DOOrthoSize(cacheSizeCameraEventBoss, 3);
            DOVirtual.DelayedCall(1, () => { DOTween.Restart("ShakeCameraBoss2"); });
        }

        // After StartFightFirst the scale is 15, so the player shrinks to 1 over 2.9 seconds,
        // drops to y -4 and then to -5.3, and only then regains damage, movement, shooting and the
        // UI; later parts skip this block because the scale has reached one.
        if (playerObject.localScale != Vector3.one)
        {
            playerObject.gameObject.SetActive(true);
            playerState.shieldObj.SetActive(true);
            playerObject.DOScale(Vector3.one, 2.9f);
            playerObject.DOMoveY(-4f, 2.5f).OnComplete(() =>
            {
                playerObject.DOMoveY(-5.3f, 1).OnComplete(() =>
                {
                    playerHealth.playerCanTakeDamage = true;
                    playerController.LockMove = false;
                    playerShotManager.ShotControl();
                    playerState.shieldObj.SetActive(false);
                    ZUIManager.Instance.gameObject.SetActive(true);
                });
            });
        }

        if (wingmanObject.localScale != Vector3.one)
        {
            wingmanObject.gameObject.SetActive(true);
            wingmanObject.DOScale(Vector3.one, 2.9f);
            wingmanObject.DOMoveY(-4f, 2.5f).OnComplete(() => { wingmanObject.DOMoveY(-5.3f, 1); });
        }
    }

    [Button]
    private void OnDestroy()
    {
        // Marks later fights as repeat ones, so the next StartFight runs StartFightSecond.
        CombatEventManager.Instance.CombatEventBoss.isFistTimeFighting = false;
        PlayerHealth.useRespawDefeault = true;
    }

    private void WhenPlayerDie()
    {
        // Subscribed to playerDieEnd in Start; shows the energy popup and restores default
        // respawn.
        CombatEventController.Instance.ShowPopUpUseEnergy();
        PlayerHealth.useRespawDefeault = true;
    }
}
