/*
 * Mutable key and value pair marked [Serializable]; the parameterless constructor and public
 * setters let serializers create it and then fill its properties.
 */
using System;

namespace ValteMex.VIM.Common.Models
{
    [Serializable]
    public class SerializableKeyValuePair<TKey, TValue>
    {
        public SerializableKeyValuePair()
        { }

        public SerializableKeyValuePair(TKey key, TValue value)
        {
            Key = key;
            Value = value;
        }

        public TKey Key { get; set; }
        public TValue Value { get; set; }
    }
}
