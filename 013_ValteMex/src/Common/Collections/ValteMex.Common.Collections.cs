namespace ValteMex.Common.Collections
{
    using System;
    using System.Collections.Generic;

	/// <summary>
	/// A ThreadSafe dictionary implementation. Prefer this to the Synchronized IDictionary in the .NET Framework
	/// because it uses generics, though it wraps Dictionary&lt;TKey, TValue&gt; to achieve this. 
	/// </summary>
	/// <typeparam name="TKey">The type of the key to use</typeparam>
	/// <typeparam name="TValue">The type of value contained within</typeparam>
	public class SynchronizedDictionary<TKey, TValue> : IDictionary<TKey, TValue>
	{
		private readonly IDictionary<TKey, TValue> _dictionary;
		/// <summary>
		/// Creates a new <see cref="SynchronizedDictionary&lt;TKey, TValue&gt;" /> from an existing
		/// dictionary.
		/// </summary>
		/// <param name="dictionary">The <see cref="IDictionary&lt;TKey, TValue&gt;" /> to wrap.</param>
		public SynchronizedDictionary(IDictionary<TKey, TValue> dictionary)
		{
			// Only calls made through this wrapper are locked. Code holding the original reference
			// can still change the dictionary without the lock.
			_dictionary = dictionary;
		}

		/// <summary>
		/// Creates a new <see cref="SynchronizedDictionary&lt;TKey, TValue&gt;" /> wrapping a new Dictionary.
		/// </summary>
		public SynchronizedDictionary()
		{
			_dictionary = new Dictionary<TKey, TValue>();
		}

		/// <summary>
		/// Creats a new <see cref="SynchronizedDictionary&lt;TKey, TValue&gt;" /> wrapping a new dictionary
		/// using the specified comparer.
		/// </summary>
		/// <param name="comparer">The <see cref="IEqualityComparer&lt;T&gt;" /> to use.</param>
		public SynchronizedDictionary(IEqualityComparer<TKey> comparer)
		{
			_dictionary = new Dictionary<TKey, TValue>(comparer);
		}

		// sync object available for exposing on Synchronized class
		private object _syncObject = new object();

		/// <summary>
		/// Gets the private synchronization object used to synchronize access to this instance.
		/// </summary>
		public object SyncObject 
		{
			// Lock this to make several calls atomic, or to hold other writers off while
			// enumerating. All members that lock use this same object.
			get { return _syncObject; }
		}

		#region IDictionary Members

		/// <summary>
		/// Determines whether the collection contains an element
		/// with the specified key.
		/// </summary>
		/// <param name="key">The key of the item to find.</param>
		/// <returns>
		/// True if the collection contains an item with the same key,
		/// otherwise false.
		/// </returns>
		public bool ContainsKey(TKey key)
		{
			lock (_syncObject)
			{
				return _dictionary.ContainsKey(key);
			}
		}

		/// <summary>
		/// Adds an element with the provided key and value to the collection.
		/// </summary>
		/// <param name="key">The key of the element to add.</param>
		/// <param name="value">The value of the element to add.</param>
		public void Add(TKey key, TValue value)
		{
			lock (_syncObject)
			{
				_dictionary.Add(key, value);
			}
		}

		/// <summary>
		/// Removes an item from the collection.
		/// </summary>
		/// <param name="key">The key of the item to remove.</param>
		/// <returns>
		/// True if the element was sucessfully removed, otherwise false.
		/// </returns>
		public bool Remove(TKey key)
		{
			lock (_syncObject)
			{
				return _dictionary.Remove(key);
			}
		}

		/// <summary>
		/// Attempts to get the value of an item with the specified
		/// key.
		/// </summary>
		/// <param name="key">The key to use in the lookup.</param>
		/// <param name="value">If found, contains the value stored at the specified key.</param>
		/// <returns>
		/// True if the item was found, otherwise false.
		/// </returns>
		public bool TryGetValue(TKey key, out TValue value)
		{
			lock (_syncObject)
			{
				return _dictionary.TryGetValue(key, out value);
			}
		}

		/// <summary>
		/// Gets or sets an indexer into the collection using a key.
		/// </summary>
		/// <param name="key">The key to use in the lookup.</param>
		/// <returns>The value at the specified key.</returns>
		public TValue this[TKey key]
		{
			get
			{
				lock (_syncObject)
				{
					return _dictionary[key];
				}
			}
			set
			{
				lock (_syncObject)
				{
					_dictionary[key] = value;
				}
			}
		}

		/// <summary>
		/// Gets an <see cref="ICollection&lt;T&gt;"/> containing the keys of
		/// the current <see cref="IDictionary&lt;TKey, TValue&gt;" />>.
		/// </summary>
		public ICollection<TKey> Keys
		{
			get
			{
				// Returned without the lock. The collection is a live view of the wrapped
				// dictionary, so lock SyncObject while iterating it.
				return _dictionary.Keys;
			}
		}

		/// <summary>
		/// Gets an <see cref="ICollection&lt;T&gt;"/> containing the values
		/// of the current <see cref="IDictionary&lt;TKey, TValue&gt;" />.
		/// </summary>
		public ICollection<TValue> Values
		{
			get
			{
				// Returned without the lock. The collection is a live view of the wrapped
				// dictionary, so lock SyncObject while iterating it.
				return _dictionary.Values;
			}
		}

		#endregion

		#region ICollection<KeyValuePair<string,string>> Members

		/// <summary>
		/// Adds an item into the current <see cref="ICollection&lt;T&gt;" />.
		/// </summary>
		/// <param name="item">The item to add.</param>
		public void Add(KeyValuePair<TKey, TValue> item)
		{
			lock (_syncObject)
			{
				_dictionary.Add(item);
			}
		}

		/// <summary>
		/// Removes all items from the collection.
		/// </summary>
		public void Clear()
		{
			lock (_syncObject)
			{
				_dictionary.Clear();
			}
		}

		/// <summary>
		/// Determines whether the specified item exists in the collection.
		/// </summary>
		/// <param name="item">The item to find.</param>
		/// <returns>True if the item was found, otherwise false.</returns>
		public bool Contains(KeyValuePair<TKey, TValue> item)
		{
			lock (_syncObject)
			{
				return _dictionary.Contains(item);
			}
		}


		/// <summary>
		/// Copies the collection into a new array.
		/// </summary>
		/// <param name="array">The array that will contain the collection's elements after the copy.</param>
		/// <param name="arrayIndex">The zero base array index at which to start copying the items.</param>
		public void CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex)
		{
			lock (_syncObject)
			{
				_dictionary.CopyTo(array, arrayIndex);
			}
		}

		/// <summary>
		/// Removes an item from the current <see cref="ICollection&lt;T&gt;" />.
		/// </summary>
		/// <param name="item">The item to remove.</param>
		/// <returns>True if the item was found and successfully removed,
		/// or false if the item did not exist in the collection.</returns>
		public bool Remove(KeyValuePair<TKey, TValue> item)
		{
			lock (_syncObject)
			{
				return _dictionary.Remove(item);
			}
		}

		/// <summary>
		/// Gets the number of items in the collection.
		/// </summary>
		public int Count
		{
			get
			{
				lock (_syncObject)
				{
					return _dictionary.Count;
				}
			}
		}

		/// <summary>
		/// Gets a value indicating whether the current <see cref="ICollection&lt;T&gt;" />
		/// is read-only.
		/// </summary>
		public bool IsReadOnly
		{
			get { return _dictionary.IsReadOnly; }
		}

		#endregion

		#region IEnumerable<KeyValuePair<TKey, TValue>> Members

		IEnumerator<KeyValuePair<TKey, TValue>> IEnumerable<KeyValuePair<TKey, TValue>>.GetEnumerator()
		{
			// The wrapped dictionary is enumerated lazily without the lock. A change made by
			// another thread during iteration makes the enumerator throw unless SyncObject is
			// held.
			foreach (var pair in _dictionary)
			{
				yield return pair;
			}
		}

		#endregion

		#region IEnumerable Members

		public System.Collections.IEnumerator GetEnumerator()
		{
			// This is the same lock-free enumeration as the generic version, reached through the
			// non-generic interface.
			foreach (var pair in _dictionary)
			{
				yield return pair;
			}
		}

		#endregion
	}
}
