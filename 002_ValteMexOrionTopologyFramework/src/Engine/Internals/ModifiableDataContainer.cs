/*
 * Stores values of any type under case-insensitive string keys and returns them wrapped in Maybe.
 * Registering an existing key logs a warning, overwrites the value and still returns true.
 */
using System;
using System.Collections.Generic;

using ValteMex.Orion.Topology.Framework.Common;
using ValteMex.Orion.Topology.Framework.Common.Collections;

using ValteMex.Logging;

namespace ValteMex.Orion.Topology.Framework.Engine.Internals
{
	internal sealed class ModifiableDataContainer : IDataContainer
	{
		static readonly Log log = new Log();


		public bool Register<T>(string key, T value)
		{
			if(values.ContainsKey(key))
			{
				log.WarnFormat("Container already contains key '{0}'. It will be replaced.", key);
			}

			values[key] = value;

			return true;
		}

		public Maybe<T> GetValue<T>(string key)
		{
			object found = values.GetValueOrNull(key);

			// A null result or a value not of type T gives None, e.g. an int read as string.
			if(!(found is T))
			{
				return Maybe.None<T>();
			}

			if(found == null)
			{
				return Maybe.None<T>();
			}

			return Maybe.Some<T>((T)found);
		}


		/// <summary>
		/// InvariantCultureIgnoreCase makes "Key" and "KEY" the same entry.
		/// </summary>
		readonly Dictionary<string, object> values = new Dictionary<string, object>(StringComparer.InvariantCultureIgnoreCase);
	}
}
