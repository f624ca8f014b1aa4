/*
 * Mutable key/value pair whose parameterless constructor lets XML serialization create it and then
 * set both properties.
 */
using System;

namespace ValteMex.VIM.Common.Models
{
    [Serializable]
    public class KVPair<TKey, TValue>
    {
        public KVPair()
        {
        }

        public KVPair(TKey key, TValue value)
        {
            Key = key;
            Value = value;
        }

        public TKey Key { get; set; }

        public TValue Value { get; set; }
    }
}
