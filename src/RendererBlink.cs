/*
 * Flashes the listed renderers by toggling the shader float "_FillPhase" between 0 and 0.25. After
 * ActiveBlinkRenderer sets the flag, each Update advances two timers. The short one flips the
 * phase every 0.01 s, and the total one ends the effect after 0.06 s and restores 0. Disabling
 * restores 0 as well.
 */
using UnityEngine;
using Sirenix.OdinInspector;
using SkyGameKit;

public class RendererBlink : HitBoxCore
{
    #region Public variables
    public Renderer[] renderAvatars;
    #endregion

    #region Private variables
    float fillPhase = 0.25f;
    float spriteBlinkingMiniDuration = 0.01f;
    float spriteBlinkingTotalDuration = 0.06f;
    float spriteBlinkingTimer;
    float spriteBlinkingTotalTimer;
    float cacheFillPhase;

    bool startBlinking = false;
    #endregion


    #region Built-in methods
    override public void Update()
    {
        if (startBlinking)
        {
            StartBlinkingEffect();
        }
    }
    protected override void OnDisable()
    {
        base.OnDisable();
        BlinkEffectChange(0);
    }
    #endregion

    #region Local methods
    const string fillPhaseShader = "_FillPhase";
    void BlinkEffectChange(float input)
    {
        // Renderers whose game object is inactive are skipped and keep their current phase.
        if (!renderAvatars.IsNullOrEmpty())
        {
            int countAvatar = renderAvatars.Length;
            for (int i = 0; i < countAvatar; i++)
            {
                if (renderAvatars[i].gameObject.activeSelf)
                {
                    renderAvatars[i].material.SetFloat(fillPhaseShader, input);
                }
            }
        }
    }

    void StartBlinkingEffect()
    {
        float deltaTimeClampVariable = Time.deltaTime;

        // At about 0.0167 s per frame, every frame passes the 0.01 s step. The phase goes 0.25, 0,
        // 0.25, and on the fourth frame the total reaches 0.067, which is at least 0.06, so the
        // effect ends.
        spriteBlinkingTotalTimer += deltaTimeClampVariable;
        if (spriteBlinkingTotalTimer >= spriteBlinkingTotalDuration)
        {
            // Ending clears only the total timer. The step timer and cached phase keep their
            // leftover values until ResetBlink.
            startBlinking = false;
            spriteBlinkingTotalTimer = 0;
            BlinkEffectChange(0);
            return;
        }

        spriteBlinkingTimer += deltaTimeClampVariable;
        if (spriteBlinkingTimer >= spriteBlinkingMiniDuration)
        {
            spriteBlinkingTimer = 0;
            // The exact comparison with 0 works because cacheFillPhase only ever holds 0 or
            // fillPhase.
            if (cacheFillPhase == 0)
            {
                cacheFillPhase = fillPhase;
                BlinkEffectChange(cacheFillPhase);
            }
            else
            {
                cacheFillPhase = 0;
                BlinkEffectChange(cacheFillPhase);
            }
        }
    }
    #endregion

    #region RPC methods
    [Button]
    virtual public void ActiveBlinkRenderer()
    {
        // Calling this again during a blink does not restart the total timer.
        startBlinking = true;
    }

    public void ResetBlink()
    {
        spriteBlinkingTimer = 0;
        spriteBlinkingTotalTimer = 0;
        cacheFillPhase = 0;
    }
    #endregion
}
