/*
 * Describes one Layer 2 port by up to four identifiers (port ID, interface index, interface name
 * and MAC address) and fills in missing ones from optional device maps. Make copies the known
 * identifiers into a new instance and then calls FillFromFeatures repeatedly. Each call fills at
 * most one missing field and reports whether it did, so a value found in one pass can feed a
 * lookup in the next. Two ports count as equal when any one identifier matches, and the hash code
 * is shaped so that this loose match still works inside hashed collections.
 */
using System;
using System.Linq;
using ValteMex.Orion.Topology.Framework.Common;
using ValteMex.Orion.Topology.Framework.Common.Collections;
using ValteMex.Orion.Topology.Framework.Features;

namespace ValteMex.Orion.Topology.Framework.Links
{
    public sealed class Layer2PortInfo : IEquatable<Layer2PortInfo>
    {
        /// <summary>
        /// Shared instance that Make returns whenever no identifier is given; all four fields stay
        /// null, so IsUnknown is true for it.
        /// </summary>
        public static readonly Layer2PortInfo Unknown = new Layer2PortInfo(null, null, null, null);

        /// <summary>
        /// The four MakeFrom helpers pass no maps, so Make only builds the instance and does no
        /// lookups; a null argument gives Unknown.
        /// </summary>
        public static Layer2PortInfo MakeFromIfIndex(IfIndex ifIndex)
        {
            return Make(null, ifIndex, null, null, null, null, null);
        }

        public static Layer2PortInfo MakeFromIfName(IfName ifName)
        {
            return Make(null, null, ifName, null, null, null, null);
        }

        public static Layer2PortInfo MakeFromIfMac(MacAddress macAddress)
        {
            return Make(null, null, null, macAddress, null, null, null);
        }

        public static Layer2PortInfo MakeFromPortId(PortID portId)
        {
            return Make(portId, null, null, null, null, null, null);
        }

        /// <summary>
        /// Constructs a new version of orig by attempting to fill to any missing data.
        /// </summary>
        public static Layer2PortInfo Make(Layer2PortInfo orig, Maybe<PortInterfaceMap> portToIndex, Maybe<InterfaceIndexMap> ifIndexToIfName, Maybe<PhysicalAddressMap> ifIndexToMac)
        {
            // Reads the four fields of orig and runs the full fill on a new instance, so orig
            // itself is left unchanged.
            return Make(orig.PortId, orig.IfIndex, orig.IfName, orig.MacAddress, portToIndex, ifIndexToIfName, ifIndexToMac);
        }

        /// <summary>
        /// Makes a fully completed Layer2Port present or Unknown
        /// </summary>
        public static Layer2PortInfo Make(PortID portId, IfIndex ifIndex, IfName ifName, MacAddress macAddress, Maybe<PortInterfaceMap> portToIndex, Maybe<InterfaceIndexMap> ifIndexToIfName, Maybe<PhysicalAddressMap> ifIndexToMac)
        {
            // With no identifier to start from, no lookup could succeed, so the shared Unknown is
            // returned instead of a new empty instance.
            if (portId == null && ifIndex == null && ifName == null && macAddress == null)
            { return Unknown; }

            var port = new Layer2PortInfo(portId, ifIndex, ifName, macAddress);

            // A null Maybe argument is treated the same as None, so callers may pass null for any
            // map they lack.
            portToIndex = portToIndex ?? Maybe.None<PortInterfaceMap>();
            ifIndexToIfName = ifIndexToIfName ?? Maybe.None<InterfaceIndexMap>();
            ifIndexToMac = ifIndexToMac ?? Maybe.None<PhysicalAddressMap>();

            bool changed = false;
            // Repeats until a pass fills nothing. Example: starting from IfName only, pass one
            // finds IfIndex by name, pass two finds PortId from that IfIndex, pass three finds the
            // MAC, and pass four returns false.
            do
            {
                changed = FillFromFeatures(port, portToIndex, ifIndexToIfName, ifIndexToMac);
            }
            while (changed);

            return port;
        }

        /// <summary>
        /// Tries the lookups in a fixed order and returns true right after the first one that sets
        /// a field, so at most one field changes per call. Fields that are already set are never
        /// overwritten.
        /// </summary>
        private static bool FillFromFeatures(Layer2PortInfo port, Maybe<PortInterfaceMap> portToIndex, Maybe<InterfaceIndexMap> ifIndexToIfName, Maybe<PhysicalAddressMap> ifIndexToMac)
        {
            //port from IfIndex
            if (port.PortId == null && port.IfIndex != null && portToIndex.HasValue)
            {
                // Reverse lookup: the map is keyed from port to ifIndex, so the ports pointing at
                // this ifIndex are read from the destination side, and the first one is taken.
                var mapIfIndexToPort = portToIndex.Value.GetMapPortToIfIndex().GetValuesForDestination(port.IfIndex);
                if (mapIfIndexToPort.AnyItems())
                {
                    port.PortId = mapIfIndexToPort.First();
                    return true;
                }
            }

            //IfIndex
            if (port.IfIndex == null)
            {
                //from ifname
                if (port.IfName != null && ifIndexToIfName.HasValue)
                {
                    // Reverse lookup of the ifIndex by name; when several indexes share the name,
                    // the first one returned is used.
                    var mapIfIndexToIfName = ifIndexToIfName.Value.GetMapIfIndexToIfName().GetValuesForDestination(port.IfName);
                    if (mapIfIndexToIfName.AnyItems())
                    {
                        port.IfIndex = mapIfIndexToIfName.First();
                        return true;
                    }
                }

                //from port
                if (port.PortId != null && portToIndex.HasValue)
                {
                    // Forward lookup from the port ID to its ifIndex.
                    var portToIfIndex = portToIndex.Value.GetMapPortToIfIndex().GetValuesForSource(port.PortId);
                    if (portToIfIndex.AnyItems())
                    {
                        port.IfIndex = portToIfIndex.First();
                        return true;
                    }
                }

                //from mac
                if (port.MacAddress != null && ifIndexToMac.HasValue)
                {
                    // Reverse lookup of the ifIndex that owns this MAC address.
                    var mapIfIndexToIfMac = ifIndexToMac.Value.GetMapIfIndexToIfMac().GetValuesForDestination(port.MacAddress);
                    if (mapIfIndexToIfMac.AnyItems())
                    {
                        port.IfIndex = mapIfIndexToIfMac.First();
                        return true;
                    }
                }
            }

            //ifName
            if (port.IfName == null && port.IfIndex != null)
            {
                //ifName from ifIndex
                if (ifIndexToIfName.HasValue)
                {
                    // Once an ifIndex is known, the name and the MAC are read forward from it.
                    var mapIfIndexToIfName = ifIndexToIfName.Value.GetMapIfIndexToIfName().GetValuesForSource(port.IfIndex);
                    if (mapIfIndexToIfName.AnyItems())
                    {
                        port.IfName = mapIfIndexToIfName.First();
                        return true;
                    }
                }
            }

            //mac from ifIndex
            if (port.MacAddress == null && port.IfIndex != null)
            {
                if (ifIndexToMac.HasValue)
                {
                    var mapIfIndexToMac = ifIndexToMac.Value.GetMapIfIndexToIfMac().GetValuesForSource(port.IfIndex);
                    if (mapIfIndexToMac.AnyItems())
                    {
                        port.MacAddress = mapIfIndexToMac.First();
                        return true;
                    }
                }
            }

            // No lookup applied, which ends the loop in Make.
            return false;
        }

        public PortID PortId { get; private set; }

        public IfIndex IfIndex { get; private set; }

        public IfName IfName { get; private set; }

        public MacAddress MacAddress { get; private set; }

        public Layer2PortInfo(PortID portId, IfIndex ifIndex, IfName ifName, MacAddress mac)
        {
            this.PortId = portId;
            this.IfIndex = ifIndex;
            this.IfName = ifName;
            this.MacAddress = mac;
        }

        private Layer2PortInfo(Layer2PortInfo orig)
        {
            this.PortId = orig.PortId;
            this.IfIndex = orig.IfIndex;
            this.IfName = orig.IfName;
            this.MacAddress = orig.MacAddress;
        }

        public bool IsSimilar(Layer2PortInfo other)
        {
            if (other == null) return false;

            // Any single matching identifier makes the ports similar. They are checked in the
            // order port ID, ifIndex, name, then MAC, and the MAC is skipped when the engine
            // setting turns MAC comparison off.
            if (PortId.IsEqual(other.PortId))
            { return true; }

            if (IfIndex.IsEqual(other.IfIndex))
            { return true; }

            if (IfName.IsEqual(other.IfName))
            { return true; }

            if(!Engine.TopologySettings.SkipMacAddressComparisonForLayer2)
            {
                if (MacAddress.IsEqual(other.MacAddress))
                { return true; }
            }

            return false;
        }

        public override int GetHashCode()
        {
            // A port with every field null keeps the reference-based hash.
            if (PortId == null && IfIndex == null && IfName == null && MacAddress == null)
            { return base.GetHashCode(); }

            //l2 link hash code needs to return same value for all Layer2ToLayer2 links,
            //that's how we dedupe them - by comparing all with identical hashcode
            return 1;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as Layer2PortInfo);
        }

        public bool Equals(Layer2PortInfo other)
        {
            // Equality is the loose any-identifier match from IsSimilar, not a field-by-field
            // comparison.
            return IsSimilar(other);
        }

        public override string ToString()
        {
            return string.Format(@"PortID: {0} IfIndex: {1} IfName: {2} MacAddress: {3}", PortId, IfIndex, IfName, MacAddress);
        }

        public bool IsUnknown()
        {
            return IfName == null && IfIndex == null && PortId == null && MacAddress == null;
        }
    }
}
