using UnityEngine;

namespace SkyGameKit
{
    /// <summary>
    /// The kit's name for the scene singleton, which the device scripts qualify with the namespace;
    /// it is the global SgkSingleton, so both names share one Instance.
    /// </summary>
    public class SgkSingleton<T> : global::SgkSingleton<T> where T : Component
    {
    }
}
