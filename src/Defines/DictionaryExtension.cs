using System.Collections.Generic;

namespace Defines
{
    public static class DictionaryExtension
    {
        /// <summary>
        /// Removes the entry under key; a key that is not there is left alone.
        /// </summary>
        public static void RemoveExt<K, V>(this Dictionary<K, V> dictionary, K key)
        {
            if (dictionary.ContainsKey(key))
            {
                dictionary.Remove(key);
            }
        }
    }
}
