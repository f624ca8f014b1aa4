using System.Globalization;
using System.IO;
using System.Runtime.Serialization;
using System.Xml;
using ValteMex.Orion.Core.Models.Discovery;
using ValteMex.Orion.Discovery.Contract.DiscoveryPlugin;

namespace ValteMex.Orion.Core.Discovery.Migration
{
    public static class MigrateHelper
    {
        /// <summary>
        /// Writes a plug-in's part of a profile configuration as XML, with the types the plug-in
        /// declares as known types.
        /// </summary>
        public static string Serialize(IDiscoveryPlugin plugin, DiscoveryPluginConfigurationBase configuration)
        {
            var serializer = new DataContractSerializer(typeof(DiscoveryPluginConfigurationBase), plugin.GetKnownTypes());
            using (var text = new StringWriter(CultureInfo.InvariantCulture))
            {
                using (XmlWriter writer = XmlWriter.Create(text))
                {
                    serializer.WriteObject(writer, configuration);
                }
                return text.ToString();
            }
        }
    }
}
