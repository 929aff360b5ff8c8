using System;

namespace SkyGameKit
{
    /// <summary>
    /// One entry of an EnemyEvent&lt;T&gt;: the value it waits for (a waypoint, an HP mark, ...)
    /// and the action to run.
    /// </summary>
    [Serializable]
    public class EnemyEventUnit<T>
    {
        public T param;
        public Action action;

        public void Invoke()
        {
            if (action != null)
            {
                action();
            }
        }
    }
}
