using System;
using System.Collections;
using System.Collections.Generic;

namespace SkyGameKit
{
    /// <summary>
    /// An enemy event whose entries each carry a value; the owner walks the entries and invokes
    /// those whose value is reached.
    /// </summary>
    [Serializable]
    public class EnemyEvent<T> : IEnumerable<EnemyEventUnit<T>>
    {
        public List<EnemyEventUnit<T>> units = new List<EnemyEventUnit<T>>();

        public IEnumerator<EnemyEventUnit<T>> GetEnumerator()
        {
            return units.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
