using System;

namespace SkyGameKit
{
    /// <summary>
    /// Marks an EnemyEvent field that the level designer can hook actions to; paramName names the
    /// value of each entry of an EnemyEvent&lt;T&gt; and displayName is the menu path.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class EnemyEventCustomAttribute : Attribute
    {
        public string displayName;
        public string paramName;
    }
}
