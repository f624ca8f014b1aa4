using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization.Json;
using System.Xml;
using System.Xml.Serialization;

namespace ValteMex.VIM.Common.Helpers
{
	/// <summary>
	/// Every method builds a new serializer for typeof(T), the static type argument, not the
	/// runtime type of graph. A derived instance passed as its base type must be declared as a
	/// known or included type, or serialization throws.
	/// </summary>
	public class SerializationHelper
	{
		#region Static - DataContract

		/// <summary>
		/// Serialize an object into a byte[] with a DataContractSerializer.
		/// </summary>
		/// <remarks>
		/// This is an expensive operation, so avoid repeatedly
		/// serializing unchanged objects or large/complicated object trees.
		/// </remarks>
		/// <typeparam name="T">The type of object.</typeparam>
		/// <param name="graph">The object to be serialized.</param>
		/// <returns>The serialized object as a byte[].</returns>
		public static byte[] DataContractSerializeToByteArray<T>(T graph)
		{
			DataContractSerializer serializer = new DataContractSerializer(typeof(T));
			using (MemoryStream ms = new MemoryStream())
			{
				// WriteObject on a Stream writes UTF-8 XML, and ToArray returns every byte
				// written.
				serializer.WriteObject(ms, graph);
				ms.Seek(0, SeekOrigin.Begin);
				return ms.ToArray();
			}
		}

		/// <summary>
		/// Deserialize an object from a byte[] with a DataContractSerializer.
		/// </summary>
		/// <remarks>
		/// This is an expensive operation, so avoid repeatedly
		/// deserializing unchanged objects or large/complicated object trees.
		/// </remarks>
		/// <typeparam name="T">The type of object.</typeparam>
		/// <param name="value">The byte[] from which the object will be deserialized.</param>
		public static T DataContractDeserializeFromByteArray<T>(byte[] value)
		{
			DataContractSerializer serializer = new DataContractSerializer(typeof(T));
			using (MemoryStream ms = new MemoryStream(value))
			{
				// The XML root must match T's data contract name and namespace, otherwise
				// ReadObject throws a SerializationException.
				return (T)serializer.ReadObject(ms);
			}
		}

		/// <summary>
		/// Serialize an object into a string with a DataContractSerializer.
		/// </summary>
		/// <remarks>
		/// This is an expensive operation, so avoid repeatedly
		/// serializing unchanged objects or large/complicated object trees.
		/// Some serialized characters could be prohibited making it difficult to work with.
		/// </remarks>
		/// <typeparam name="T">The type of object.</typeparam>
		/// <param name="graph">The object to be serialized.</param>
		/// <returns>The serialized object as a string.</returns>
		public static string DataContractSerialize<T>(T graph)
		{
			DataContractSerializer serializer = new DataContractSerializer(typeof(T));
			using (MemoryStream ms = new MemoryStream())
			{
				serializer.WriteObject(ms, graph);
				// After writing, the position is at the end. The reader starts from the current
				// position, so the stream must be rewound to get any text.
				ms.Seek(0, SeekOrigin.Begin);
				using (StreamReader sr = new StreamReader(ms))
				{
					return sr.ReadToEnd();
				}
			}
		}

		/// <summary>
		/// Deserialize an object from a string with a DataContractSerializer.
		/// </summary>
		/// <remarks>
		/// This is an expensive operation, so avoid repeatedly
		/// deserializing unchanged objects or large/complicated object trees.
		/// </remarks>
		/// <typeparam name="T">The type of object.</typeparam>
		/// <param name="value">The string from which the object will be deserialized.</param>
		public static T DataContractDeserialize<T>(string value)
		{
			DataContractSerializer serializer = new DataContractSerializer(typeof(T));
			using (MemoryStream ms = new MemoryStream())
			{
				using (StreamWriter sw = new StreamWriter(ms))
				{
					sw.Write(value);
					// StreamWriter buffers its output, so without Flush the stream would still be
					// empty when it is read.
					sw.Flush();
					ms.Seek(0, SeekOrigin.Begin);
					return (T)serializer.ReadObject(ms);
				}
			}
		}

		#endregion

		#region Static - System.Xml.Serialization

		/// <summary>
		/// Serialize an object into a string with a XmlSerializer.
		/// </summary>
		/// <remarks>
		/// Objects serialized with XmlSerializer can't be deserialized with a
		/// DataContractSerializer (unless they also have DataContractAttributes attributes).
		/// </remarks>
		/// <typeparam name="T">The type of object.</typeparam>
		/// <param name="graph">The object to be serialized.</param>
		/// <returns>The serialized object as a string.</returns>
		public static string XMLSerialize<T>(T graph)
		{
			XmlSerializer serializer = new XmlSerializer(typeof(T));
			using (MemoryStream ms = new MemoryStream())
			{
				serializer.Serialize(ms, graph);
				ms.Seek(0, SeekOrigin.Begin);
				using (StreamReader sr = new StreamReader(ms))
				{
					return sr.ReadToEnd();
				}
			}
		}

		/// <summary>
		/// Deserialize an object from a string with a XmlSerializer.
		/// </summary>
		/// <remarks>
		/// Objects serialized with XmlSerializer can't be deserialized with a
		/// DataContractSerializer (unless they also have DataContractAttributes attributes).
		/// </remarks>
		/// <typeparam name="T">The type of object.</typeparam>
		/// <param name="value">The string from which the object will be deserialized.</param>
		public static T XMLDeserialize<T>(string value)
		{
			XmlSerializer serializer = new XmlSerializer(typeof(T));
			using (MemoryStream ms = new MemoryStream())
			{
				using (StreamWriter sw = new StreamWriter(ms))
				{
					sw.Write(value);
					sw.Flush();
					ms.Seek(0, SeekOrigin.Begin);
					XmlTextReader reader = new XmlTextReader(ms);
					// With no resolver, the reader does not fetch external DTDs or entities that
					// the input refers to.
					reader.XmlResolver = null;
					// When the root element does not match what XmlSerializer expects for T, this
					// returns default(T), which is null for reference types, instead of throwing.
					return serializer.CanDeserialize(reader) ? (T)serializer.Deserialize(reader) : default;
				}
			}
		}

		#endregion

		#region Static - BinaryFormatter

		/// <summary>
		/// Serialize an object into a byte[] with a BinaryFormatter.
		/// </summary>
		/// <remarks>
		/// This is an expensive operation, so avoid repeatedly
		/// serializing unchanged objects or large/complicated object trees.
		/// </remarks>
		/// <typeparam name="T">The type of object.</typeparam>
		/// <param name="graph">The object to be serialized.</param>
		/// <returns>The serialized object as a byte[].</returns>
		public static byte[] BinarySerialize<T>(T graph)
		{
			BinaryFormatter serializer = new BinaryFormatter();
			using (MemoryStream ms = new MemoryStream())
			{
				// The type of graph and every type it reaches must be marked Serializable, or a
				// SerializationException is thrown. The output carries type names, so the reading
				// side must be able to load the same types.
				serializer.Serialize(ms, graph);
				ms.Seek(0, SeekOrigin.Begin);
				return ms.ToArray();
			}
		}

		/// <summary>
		/// Deserialize an object from a byte[] with a BinaryFormatter.
		/// </summary>
		/// <remarks>
		/// This is an expensive operation, so avoid repeatedly
		/// deserializing unchanged objects or large/complicated object trees.
		/// </remarks>
		/// <typeparam name="T">The type of object.</typeparam>
		/// <param name="value">The byte[] from which the object will be deserialized.</param>
		public static T BinaryDeserialize<T>(byte[] value)
		{
			BinaryFormatter serializer = new BinaryFormatter();
			using (MemoryStream ms = new MemoryStream(value))
			{
				// The cast throws InvalidCastException when the payload holds a type other than T.
				return (T)serializer.Deserialize(ms);
			}
		}

		#endregion

		#region DataContractJson

		public static byte[] DataContractJsonSerializeToByteArray<T>(T graph)
		{
			var jsonSerializer = new DataContractJsonSerializer(typeof(T));

			using (var stream = new MemoryStream())
			{
				// Writes UTF-8 JSON using the same data contract attributes as the XML methods.
				jsonSerializer.WriteObject(stream, graph);
				return stream.ToArray();
			}
		}

		public static T DataContractJsonDeserializeFromByteArray<T>(byte[] value)
		{
			var jsonSerializer = new DataContractJsonSerializer(typeof(T));

			using (MemoryStream ms = new MemoryStream(value))
			{
				return (T)jsonSerializer.ReadObject(ms);
			}
		}

		#endregion
	}
}
