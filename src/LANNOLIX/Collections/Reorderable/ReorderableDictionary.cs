using System;
using System.Collections.Generic;

namespace LANNOLIX.Collections.Reorderable
{
    /// <summary>
    /// A dictionary kept as an ordered, serializable list of key/value pairs.
    /// </summary>
    [Serializable]
    public abstract class ReorderableDictionary<TKey, TValue, TKvp> where TKvp : ReorderableDictionary<TKey, TValue, TKvp>.BKvp, new()
    {
        [Serializable]
        public class BKvp
        {
            public TKey Key;
            public TValue Value;
        }

        public List<TKvp> list = new List<TKvp>();

        /// <summary>
        /// Gives the key a pair moves to when its key is already taken.
        /// </summary>
        public abstract TKey GetUniqueKey(TKey duplicateKey);

        public void Add(TKey key, TValue value)
        {
            while (ContainsKey(key))
                key = GetUniqueKey(key);
            list.Add(new TKvp { Key = key, Value = value });
        }

        public bool ContainsKey(TKey key)
        {
            return list.Exists(kvp => EqualityComparer<TKey>.Default.Equals(kvp.Key, key));
        }

        public TValue this[TKey key] => list.Find(k => EqualityComparer<TKey>.Default.Equals(k.Key, key)).Value;

        public bool TryGetValue(TKey key, out TValue value)
        {
            var kvp = list.Find(k => EqualityComparer<TKey>.Default.Equals(k.Key, key));
            value = kvp != null ? kvp.Value : default;
            return kvp != null;
        }
    }
}
