using System;
using System.Collections.Generic;
using System.IO.Compression;
using System.Linq;
using System.Runtime.Serialization;
using ValteMex.Orion.Core.Models.Discovery;
using ValteMex.Orion.Core.Models.Interfaces;

namespace ValteMex.Orion.Core.Models.Discovery
{
    /// <summary>
    /// Base of all plugin results; the contract name comes from the class because no Name is set.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://schemas.valtemex.com/2008/Orion")]
    public abstract class DiscoveryPluginResultBase
    {
        [DataMember]
        public int? ProfileId { get; set; }
        [DataMember]
        public string PluginTypeName { get; set; }

        public DiscoveryPluginResultBase()
        {
            // A null ProfileId marks a result with no profile.
            this.ProfileId = null;
        }

        public DiscoveryPluginResultBase(DiscoveryPluginResultBase source)
        {
            this.ProfileId = source.ProfileId;
            this.PluginTypeName = source.PluginTypeName;
        }

        /// <summary>
        /// Gets all discovered <see cref="IDiscoveredObject"/> from the result.
        /// </summary>
        public abstract IEnumerable<IDiscoveredObject> GetDiscoveredObjects();

        /// <summary>
        /// Returns new instance of the result object which will only contain objects which should not be skipped.
        /// Implementations of DiscoveryPluginResultBase should override this method to skip objects when importing their data.
        /// </summary>
        /// <returns>New instance of the result object</returns>
        public abstract DiscoveryPluginResultBase GetFilteredPluginResult();

        /// <summary>
        /// Checks that new objects could be created for this result.
        /// </summary>
        /// <param name="elementCounts">Current license limitations - current numbers of elements for every limited plugin.</param>
        /// <param name="elementInfos">List of <see cref="ElementLicenseInfo"/> (using to provide additional information when import is not possible due missing licenses).</param>
        /// <param name="elementMaxCounts">Current license limitations - max numbers of elements for every limited plugin.</param>
        /// <returns>True if import could be done. False if there are not enough elements in license for import.</returns>
        public virtual bool CheckLicensingStatusForImport(Dictionary<string, int> elementCounts, Dictionary<string, int> elementMaxCounts, out List<ElementLicenseInfo> elementInfos)
        {
            elementInfos = new List<ElementLicenseInfo>();

            return true;
        }

        /// <summary>
        /// By default the prerequisites are every CoreDiscoveryPluginResult among the results,
        /// copied into an array so the returned sequence does not change if the input is enumerated
        /// again.
        /// </summary>
        public virtual IEnumerable<DiscoveryPluginResultBase> GetPrerequisites(IEnumerable<DiscoveryPluginResultBase> pluginResults)
        {
            return pluginResults.OfType<CoreDiscoveryPluginResult>().ToArray();
        }

    }
}
