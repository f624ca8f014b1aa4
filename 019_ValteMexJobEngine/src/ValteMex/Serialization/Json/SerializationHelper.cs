/*
 * JSON conversion wrapped around Json.NET, where ToJson<T> and FromJson<T> both use the settings
 * from GetDefaultSettings.
 */
using Newtonsoft.Json;

namespace ValteMex.Serialization.Json
{
    /// <summary>
    /// JSON serialization with the settings shared by the product's message data.
    /// </summary>
    public static class SerializationHelper
    {
        public static JsonSerializerSettings GetDefaultSettings()
        {
            // A new instance is built on each call, so a caller can change the returned settings
            // without affecting other callers. Auto type handling writes type names only where the
            // runtime type differs from the declared type, which lets FromJson rebuild derived
            // types. Dates are converted to UTC.
            return new JsonSerializerSettings
            {
                TypeNameHandling = TypeNameHandling.Auto,
                DateTimeZoneHandling = DateTimeZoneHandling.Utc,
                NullValueHandling = NullValueHandling.Include
            };
        }

        public static string ToJson<T>(T value)
        {
            return ToJson(value, GetDefaultSettings());
        }

        public static string ToJson(object value, JsonSerializerSettings settings)
        {
            return JsonConvert.SerializeObject(value, settings);
        }

        public static T FromJson<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json, GetDefaultSettings());
        }
    }
}
