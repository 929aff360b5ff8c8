using UnityEngine;
using DG.Tweening;
using MoreMountains.FeedbacksForThirdParty;

public class EventCameraShake : MonoBehaviour
{
    [Header("Properties")]
    public float duration;
    public float delay;

    public Vector3 strenght;
    public AnimationCurve curve;

    [Header("Events")]
    public bool onShakeEnable;



    public int vibrato = 10;
    public float randomness = 90;
    public bool fadeOut = true;

    /// <summary>
    /// Static, so only one shake runs at a time across all instances.
    /// </summary>
    private static Tween tweenShakeCamera;

    private float cameraDepth;

    private void Awake()
    {
        // The camera's own depth, reused to put the camera back at x 0, y 0 once
        // done.
        cameraDepth = Camera.main.transform.position.z;
    }

    public void OnSpawned()
    {
        // Skips if a shake is already running; the field is cleared when the tween completes or is killed.
        if (onShakeEnable && tweenShakeCamera == null)
        {
            tweenShakeCamera.ForceInit();
            tweenShakeCamera = Camera.main.DOShakePosition(duration, strenght, vibrato, randomness, fadeOut)
                .SetDelay(delay)
                .SetEase(curve)
                .OnComplete(() =>
                {
                    Camera.main.transform.DOMove(new Vector3(0, 0, cameraDepth), 0.1f);
                    tweenShakeCamera = null;
                })
                .OnKill(() => tweenShakeCamera = null);
        }
    }
}
