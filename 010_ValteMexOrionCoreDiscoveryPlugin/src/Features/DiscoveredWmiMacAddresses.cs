/*
 * Holds MAC address strings as a discovered feature under the element name
 * "DiscoveredWmiMacAddresses" and exposes them through IMacProvider.
 */
using System.Collections.Generic;
using ValteMex.Orion.Discovery.Contract.Features;
using ValteMex.Orion.Discovery.Contract.Interfaces;

namespace ValteMex.Orion.Core.DiscoveryPlugin.Features
{
    public class DiscoveredWmiMacAddresses : DiscoveredFeatureBase, IMacProvider
    {
        public override string ElementName
        {
            get { return "DiscoveredWmiMacAddresses"; }
        }

        public List<string> MacList { get; private set; }

        public DiscoveredWmiMacAddresses()
        {
            this.MacList = new List<string>();
        }


        public DiscoveredWmiMacAddresses(IEnumerable<string> macList)
        {
            if (macList == null)
            {
                throw new System.ArgumentNullException("macList");
            }
            // Copies the input, so later changes to the caller's sequence do not reach MacList; a
            // null sequence is rejected above.
            MacList = new List<string>(macList);
        }

        public override string ToString()
        {
            int macCount = 0;
            // Reports only how many addresses are held, e.g. "Count: 3"; a null or empty list
            // gives "Count: 0".
            if (MacList != null && MacList.Count > 0)
            {
                macCount = MacList.Count;
            }
            return string.Format("Count: {0}", macCount);
        }
    }
}
