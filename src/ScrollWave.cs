/*
 * A wave that scrolls down at the shared speed times speedRatio until it passes a fixed low y,
 * then turns itself and its decoration off. When it first falls below topCamera without having
 * started, it starts the wave. A wave whose component was disabled in the scene then jumps back to
 * its start position and shows its decoration.
 */
using UnityEngine;
using SkyGameKit;

public class ScrollWave : PointWave
{
    #region Inspector variables
    
    [Header("Decoration Object")]
    public GameObject decorationObject;
    #endregion 



    #region Public variables
    /// <summary>
    /// Ratio applied to the scrolling speed
    /// </summary>
    public float speedRatio = 1;
    /// <summary>
    /// Below this y the wave stops moving and deactivates itself.
    /// </summary>
    public const float positionYDeactive = -100;
    #endregion

    #region Private variables    
    Vector3 tempPosition;
    bool isIdleScrollWave;
    #endregion

    #region Built-in methods

    protected void Awake()
    {
        tempPosition = transform.position;
        // A component disabled at load marks the wave as non-idle and deactivates its game object
        // at once.
        isIdleScrollWave = this.enabled;
        this.gameObject.SetActive(this.enabled);
    }

    protected override void Update()
    {
        if (this.transform.position.y >= positionYDeactive)
        {
            // For example, speed 2, ratio 1.5 and a 0.02 s frame move the wave 0.06 down.
            this.transform.position += Vector3.down * Time.deltaTime * speedProvider.GetSpeed() * speedRatio;
            if (this.transform.position.y < topCamera)
            {
                if (State.Equals(WaveState.NotStarted))
                {
                    StartWave();
                    if (!isIdleScrollWave)
                    {
                        // This restores the position captured in Awake, so the wave plays from its
                        // start point even though it scrolled down to topCamera first.
                        transform.position = tempPosition;
                        decorationObject.SetActive(true);
                    }
                }
            }
        }
        else
        {
            this.gameObject.SetActive(false);
            decorationObject.SetActive(false);
            this.enabled = false;
        }
    }
    #endregion
}
