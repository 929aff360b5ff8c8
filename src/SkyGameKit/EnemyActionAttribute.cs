using System;

namespace SkyGameKit
{
    /// <summary>
    /// Marks an enemy method that the level designer can call from a turn; displayName is the
    /// menu path shown in the editor.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class EnemyActionAttribute : Attribute
    {
        public string displayName;
    }
}
