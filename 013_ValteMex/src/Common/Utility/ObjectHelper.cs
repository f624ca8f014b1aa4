using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace ValteMex.Common.Utility
{
	public class ObjectHelper
	{
		/// <summary>
		/// Creates a clone of an object using binary serialization. The object must be serializable.
		/// </summary>
		/// <param name="source">The object to clone</param>
		/// <returns>A clone that may be "cast" back to the original.</returns>
		public static object CreateClone(object source)
		{
			MemoryStream stream = new MemoryStream();
			BinaryFormatter formatter = new BinaryFormatter();
			// This copies the whole object graph, so every object reachable from source must be
			// serializable or Serialize throws.
			formatter.Serialize(stream, source);

			// The stream must be rewound, or Deserialize would start reading at the end.
			stream.Position = 0;
			object clone = formatter.Deserialize(stream);

			stream.Close();

			return clone;
		}
	}
}
