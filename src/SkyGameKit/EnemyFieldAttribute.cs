using System;

namespace SkyGameKit
{
    /// <summary>
    /// Marks an enemy field that the level designer can set per turn.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class EnemyFieldAttribute : Attribute
    {
    }
}
