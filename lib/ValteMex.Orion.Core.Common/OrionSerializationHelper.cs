/*
 * Serializes an object to JSON with a data contract serializer chosen by its runtime type and
 * returns the bytes decoded as UTF-8 text.
 */
using System.IO;
using System.Runtime.Serialization.Json;
using System.Text;

namespace ValteMex.Orion.Core.Common
{
    public static class OrionSerializationHelper
    {
        /// <summary>
        /// The data contract members of the object as JSON.
        /// </summary>
        public static string ToJSON(object value)
        {
            // Uses the runtime type, so a derived object serializes with its own members; a null
            // value throws here.
            var serializer = new DataContractJsonSerializer(value.GetType());
            using (var stream = new MemoryStream())
            {
                serializer.WriteObject(stream, value);
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }
    }
}
