using UnityEngine;

public class RepeatingBackground : MonoBehaviour
{
    #region Inspector Variables

    /// <summary>
    /// Set height of background
    /// </summary>
    public float groundVerticalLenght;
    #endregion

    #region Private Variables
    /// <summary>
    /// Set offset for background
    /// </summary>
    Vector2 groundOffSet;
    #endregion

    #region Local methods

    /// <summary>
    /// When background out of screen , we check repeat will begin, if true => reapeat
    /// </summary>
    /// <param name="direct">Direct of background</param>
    public void CheckRepeatBG(Vector3 direct)
    {
        // Below -groundVerticalLenght the piece jumps up by twice that length and is not moved
        // this call: with length 10, y -10.5 becomes 9.5.
        if (this.transform.position.y < -groundVerticalLenght)
        {
            groundOffSet.x = 0;
            groundOffSet.y = groundVerticalLenght * 2;
            transform.position = (Vector2)this.transform.position + groundOffSet;
        }
        else transform.Translate(direct);
    }
    #endregion
}
