/*
 * Holds named properties of any type, which callers set with Add and read back either untyped or
 * with a type check.
 */
using System.Collections.Generic;

namespace ValteMex.Orion.Topology.Common.ResultProcessors
{
	public class NodesProcessorPropertiesCollection {
		private readonly Dictionary<string, object> data = new Dictionary<string, object>();
		
		public void Add<T>(string propName, T objectToAdd) {
			if (!data.ContainsKey(propName)) {
				data.Add(propName, null);
			}
			// An existing name is overwritten, and storing null keeps the name, so HasProperty
			// still returns true.
			data[propName] = objectToAdd;
		}

		public void RemoveByName(string name) {
			if (!data.ContainsKey(name)) {
				return;
			}
			data.Remove(name);
		}
		
		public void Clear() {
			data.Clear();
		}
		
		public T Get<T>(string name) where T : class {
			// Returns null for a missing name, a null value or a value that is not a T.
			if (!data.ContainsKey(name) || (data[name] == null) || !(data[name] is T)) {
				return null;
			}
			return data[name] as T;
		}
        
        public object Get(string name) {
            if (!data.ContainsKey(name) || (data[name] == null)) {
                return null;
            }
            return data[name];
        }
		
		/// <summary>
		/// Returns true even when the stored value is null.
		/// </summary>
		public bool HasProperty(string name) {
			return data.ContainsKey(name);
		}
		

	}
}
