/*
 * Extension methods that store a poller's state as XML through the service's read and write
 * streams. Reading gives back the supplied default when the service has no stream to open.
 */
using System.IO;
using System.Linq;
using ValteMex.Orion.Common;

namespace ValteMex.Orion.Pollers.Framework
{
    public static class IPollerStateServiceExts
    {
        public static T GetState<T>(this IPollerStateService service, T defaultValue)
        {
            // A using block accepts a null stream and simply skips disposal, which is why the null
            // check can sit inside it.
            using (Stream stream = service.OpenRead())
            {
                if (stream == null)
                    return defaultValue;
                return SerializationHelper.FromXmlStream<T>(stream, Enumerable.Empty<System.Type>());
            }
        }

        public static void SetState<T>(this IPollerStateService service, T value)
        {
            using (Stream stream = service.OpenWrite())
            {
                // Serializing with an empty known-type list handles T itself; the list adds no
                // subtypes.
                SerializationHelper.ToXmlStream(value, Enumerable.Empty<System.Type>(), false, stream);
            }
        }
    }
}
