using UnityEngine;

namespace SkyGameKit
{
    /// <summary>
    /// The player's attack component.
    /// </summary>
    public abstract class APlayerAttack : MonoBehaviour
    {
    }
}
