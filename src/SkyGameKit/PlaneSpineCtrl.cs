using UnityEngine;

namespace SkyGameKit
{
    /// <summary>
    /// Drives the player's Spine plane animation while enabled.
    /// </summary>
    public class PlaneSpineCtrl : MonoBehaviour
    {
    }
}
