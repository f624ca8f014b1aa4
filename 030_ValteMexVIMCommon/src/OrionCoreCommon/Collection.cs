using System;
using System.Collections.ObjectModel;

namespace ValteMex.Orion.Core.Common.Models
{
    /// <summary>
    /// Items kept in order and found by their identifier.
    /// </summary>
    [Serializable]
    public class Collection<TKey, T> : KeyedCollection<TKey, T> where T : IGetIdentifier<TKey>
    {
        protected override TKey GetKeyForItem(T item)
        {
            return item.ID;
        }
    }
}
