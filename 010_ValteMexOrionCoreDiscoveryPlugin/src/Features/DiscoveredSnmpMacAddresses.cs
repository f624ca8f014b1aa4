/*
 * Discovery feature that holds an endpoint's MAC addresses as strings and exposes them through
 * IMacProvider. ToString reports only how many there are.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValteMex.Orion.Discovery.Contract.Features;
using ValteMex.Orion.Discovery.Contract.Interfaces;

namespace ValteMex.Orion.Core.DiscoveryPlugin.Features
{
    public class DiscoveredSnmpMacAddresses : DiscoveredFeatureBase, IMacProvider
    {
        public override string ElementName => "DiscoveredSnmpMacAddresses";

        public List<string> MacList { get; private set; }

        public DiscoveredSnmpMacAddresses()
        {
            MacList = new List<string>();
        }

        /// <summary>
        /// Rejects a null sequence. The parameterless constructor gives an empty list instead.
        /// </summary>
        public DiscoveredSnmpMacAddresses(IEnumerable<string> macList)
        {
            if (macList == null)
            {
                throw new ArgumentNullException(nameof(macList));
            }

            // ToList copies into a new list, so later changes to the caller's collection do not
            // reach MacList.
            MacList = macList.ToList();
        }

        public override string ToString()
        {
            int count = 0;
            // A null list and an empty list both report a count of 0.
            if (MacList != null && MacList.Count > 0)
            {
                count = MacList.Count;
            }

            return $"Count: {count}";
        }
    }
}
