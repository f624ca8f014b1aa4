/*
 * Converts raw strings and collected records into the topology framework's value types and feature
 * lists for the calculation. The address and node-id factories route parsed values through
 * per-instance memoize objects. The string factories yield null when parsing or validation fails.
 * Static members read allowed interface and route types from the configuration and fall back to
 * fixed sets when the key is absent. They also look up an interface's type and screen IP strings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;

using ValteMex.Orion.Topology.Calculation.Models;

using TopologyData = ValteMex.Orion.Topology.Data.Models.Topology;

using ValteMex.Orion.Topology.Framework.Actions.Converters;
using ValteMex.Orion.Topology.Framework.Common;
using ValteMex.Orion.Topology.Framework.Engine;
using ValteMex.Orion.Topology.Framework.Features;
using ValteMex.Orion.Topology.Framework.Links;

namespace ValteMex.Orion.Topology.Calculation {
	
	public class CalculationHelper {
		/// <summary>
		/// These caches are instance fields, so each CalculationHelper has its own and nothing is
		/// shared between helpers.
		/// </summary>
		private readonly Memoize<NodeID, NodeID> nodeIdMemoize = Memoize.CreateForImmutable<NodeID>();
		private readonly Memoize<IpAddress, IpAddress> ipMemoize = Memoize.CreateForImmutable<IpAddress>();
		private readonly Memoize<MacAddress, MacAddress> macMemoize = Memoize.CreateForImmutable<MacAddress>();
		private readonly IValidator<CdpDeviceID> cdpValidator = CdpDeviceID.CreateValidatorByLength(2);
		private readonly IValidator<Sysname> sysnameValidator = Sysname.CreateValidatorByLength(2);
		private readonly IValidator<SysDescription> sysDescriptionValidator = SysDescription.CreateValidatorByLength(2);

		public IValidator<CdpDeviceID> CdpValidator {
			get {
				return cdpValidator;
			}
		}

		public IValidator<SysDescription> SysDescriptionValidator {
			get {
				return sysDescriptionValidator;
			}
		}

		public IValidator<Sysname> SysnameValidator {
			get {
				return sysnameValidator;
			}
		}

		/// <summary>
		/// A new delegate is returned on every read, but each one closes over this helper's
		/// macMemoize.
		/// </summary>
		public Func<string, MacAddress> CreateMac {
			get {
				return MakeFunc((string input) => {
					var macAddress = MacAddress.TryCreate(input);
					// A parse failure gives null, and a parsed address goes through the cache and
					// then GetValidAddress, which also turns special addresses into null.
					return macAddress != null ? GetValidAddress(macMemoize.Get(macAddress)) : null;
				});
			}
		}

		public Func<string, IpAddress> CreateIP {
			get {
				return MakeFunc((string input) => {
					var address = IpAddress.TryCreate(input);
					// Unlike CreateMac, no special-address check is applied to IP addresses here.
					return address != null ? ipMemoize.Get(address) : null;
				});
			}
		}

		public Func<string, CdpDeviceID> CreateCdp {
			get {
				return MakeFunc((string input) => CdpValidator.Check(CdpDeviceID.TryCreate(input)));
			}
		}

		public Func<string, SysDescription> CreateSysDescription {
			get {
				return MakeFunc((string input) => SysDescriptionValidator.Check(SysDescription.TryCreate(input)));
			}
		}

		public Func<string, Sysname> CreateSysname {
			get {
				return MakeFunc((string input) => SysnameValidator.Check(Sysname.TryCreate(input)));
			}
		}

		public IfIndex ParseIfIndex(string val) {
			int intValue;
			// Non-numeric text returns null without calling IfIndex.TryCreate.
			return int.TryParse(val, out intValue) ? IfIndex.TryCreate(intValue) : null;
		}

		public Layer2PortInfo ParsePort(String value) {
			int intValue;
			// Interpretations are tried in order: integer as ifIndex, then MAC, then interface
			// name, so "12" always becomes an ifIndex port.
			if (int.TryParse(value, out intValue)) {
				return Layer2PortInfo.MakeFromIfIndex(IfIndex.TryCreate(intValue));
			}
			var mac = MacAddress.TryCreate(value);
			if (mac != null) {
				return Layer2PortInfo.MakeFromIfMac(mac);
			}
			return Layer2PortInfo.MakeFromIfName(IfName.TryCreate(value));
		}

		public Layer2PortInfo ParsePortNumber(string ip, int value, ICollectionsStore collections) {
			// Only the first PortMapInfo whose IPAddress string equals ip is consulted.
			var portMapInfo = collections.GetCalculationData<PortMapInfo>().FirstOrDefault(it => it.IPAddress == ip);
			int? index = null;
			if (portMapInfo != null) {
				var portMapInfoEntry = portMapInfo.Entries.FirstOrDefault(e => e.Port == value);
				index = portMapInfoEntry != null ? (int?)portMapInfoEntry.InterfaceIndex : null;
			}
			// The mapped InterfaceIndex wins when a map entry matches, otherwise value is used
			// directly. For example, an entry with Port 3 and InterfaceIndex 10103 turns value 3
			// into ifIndex 10103, while value 5 with no entry stays 5.
			return Layer2PortInfo.MakeFromIfIndex(IfIndex.TryCreate(index ?? value));
		}

		public IEnumerable<T> JoinSequences<T>(params IEnumerable<T>[] seqs) {
			// Sequences are concatenated in argument order, and enumeration is deferred until the
			// result is iterated.
			return seqs.SelectMany(seq => seq);
		}

		public Func<TInput, TOutput> MakeFunc<TInput, TOutput>(Func<TInput, TOutput> func) {
			return func;
		}

		public MacAddress GetValidAddress(MacAddress address) {
			if (address == null) {
				return null;
			}
			if (address.IsSpecial()) {
				return null;
			}
			return address;
		}

		public InterfaceAddressList CreateAddressFeature(AddressTableInfo info, Func<string, IpAddress> createIp) {
			var result = new InterfaceAddressList();
			// One InterfaceAddress is added per entry with no null checks, so an IP that fails to
			// parse is passed to InterfaceAddress.Create as null.
			foreach (var entry in info.Entries) {
				var ip = createIp(entry.IpAddress);
				var mask = CidrMask.Create(entry.Mask);
				var ind = IfIndex.TryCreate(entry.IfIndex);
				var iaddr = InterfaceAddress.Create(ip, mask, Maybe.Some(ind));
				result.Add(iaddr);
			}
			return result;
		}

		public RouteTableEntryList CreateRouteFeature(RouteInfo info, Func<string, IpAddress> createIp) {
			var result = new RouteTableEntryList();
			// Only route types 3 and 4 become routes, and the last argument of
			// RouteTableEntry.Create is true just for type 3.
			var filter = info.Entries.Where(it => (it.RouteType == 3) || (it.RouteType == 4));
			foreach (var entry in filter) {
				var subnet = Subnet.Create(createIp(entry.IpDest), CidrMask.Create(entry.Mask));
				var rte = RouteTableEntry.Create(subnet, createIp(entry.NextHopIp), IfIndex.TryCreate(entry.IfIndex), entry.RouteType == 3);
				// Entries for which RouteTableEntry.Create returns null are dropped.
				if (rte != null) {
					result.Add(rte);
				}
			}
			return result;
		}

		public CdpEntryItemList CreateCdpFeature(List<TopologyData.CdpEntry> entries) {
			var result = new CdpEntryItemList();
			foreach (var entry in entries) {
				var cdp = CdpEntryItem.Create(entry.IpAddress, entry.DeviceId, entry.DevicePort, entry.CacheVersion);
				if (cdp != null) {
					result.Add(cdp);
				}
			}
			return result;
		}

		/// <summary>
		/// Rejects loopback addresses and the IPv6 any-address, and accepts everything else.
		/// </summary>
		public bool SubnetFilter(Subnet subnet) {
			var ip = subnet.IP.ToIP();
			if (IPAddress.IsLoopback(ip)) {
				return false;
			}
			if (ip.Equals(IPAddress.IPv6Any)) {
				return false;
			}
			return true;
		}

		public NodeID CreateNodeId(int nodeId) {
			return nodeIdMemoize.Get(NodeID.TryCreate(nodeId));
		}

		public static HashSet<int> GetAlowedInterfaceTypes(CalculationConfiguration config) {
			if ((config.DataProviderConfig == null) || !config.DataProviderConfig.Any(providerConfig => providerConfig.Key == KnownDataProviderConfigs.AllowedInterfaceTypes)) {
				//default line
				return new HashSet<int> { 6, 53, 54, 62, 69, 117, 135, 136 };
			}

			// The first matching config entry is split on ';', and parts that fail to parse map to
			// int.MinValue and are removed. For example, "6;abc;117" gives {6, 117}, while an
			// empty value gives an empty set rather than the default.
			var typesArray = config.DataProviderConfig.First(p => p.Key == KnownDataProviderConfigs.AllowedInterfaceTypes).Value.Split(';').Select(s => {
				int type;
				return int.TryParse(s, out type) ? type : int.MinValue;
			}).Where(type => type != int.MinValue).ToArray();

			var result = new HashSet<int>();
			foreach (var type in typesArray) {
				result.Add(type);
			}

			return result;
		}

		public static HashSet<int> GetAlowedRouteTypes(CalculationConfiguration config) {
			if ((config.DataProviderConfig == null) || !config.DataProviderConfig.Any(providerConfig => providerConfig.Key == KnownDataProviderConfigs.AllowedRouteTypes)) {
				//default line
				return new HashSet<int> { 1, 3, 4 };
			}

			// Parsed the same way as the interface types, so "1;x;4" yields {1, 4}, and duplicates
			// collapse in the set.
			var typesArray = config.DataProviderConfig.First(p => p.Key == KnownDataProviderConfigs.AllowedRouteTypes).Value.Split(';').Select(s => {
				int type;
				return int.TryParse(s, out type) ? type : int.MinValue;
			}).Where(type => type != int.MinValue).ToArray();

			var result = new HashSet<int>();
			foreach (var type in typesArray) {
				result.Add(type);
			}

			return result;
		}

		public static int GetInterfaceType(IpAddress ip, int ifIndex, IEnumerable<TopologyInterface> interfaceInfos) {
			if (ip == null) {
				return 0;
			}

			// Every interface record whose IP parses equal to ip is searched, and the first entry
			// with a matching ifIndex wins; no match returns 0.
			var interfaceInfo = interfaceInfos.Where(it => ip.Equals(IpAddress.TryCreate(it.IPAddress))).SelectMany(it => it.Entries)
				.FirstOrDefault(it => it.InterfaceIndex == ifIndex);
			if (interfaceInfo != null) {
				return interfaceInfo.InterfaceType;
			}
			return 0;
		}

		public static bool IsIpValid(string ip) {
			if (string.IsNullOrEmpty(ip)) {
				return false;
			}
			IPAddress ipAddress;
			if (!IPAddress.TryParse(ip, out ipAddress)) {
				return false;
			}
			// Rejects the unspecified, broadcast/none and loopback addresses for IPv4, and the
			// any, none and loopback addresses for IPv6.
			if (ipAddress.Equals(IPAddress.IPv6Any)
				|| ipAddress.Equals(IPAddress.IPv6None)
				|| ipAddress.Equals(IPAddress.IPv6Loopback)
				|| ipAddress.Equals(IPAddress.Broadcast)
				|| ipAddress.Equals(IPAddress.None)
				|| ipAddress.Equals(IPAddress.Loopback)
				|| ipAddress.Equals(IPAddress.Any)) {
				return false;
			}
			return true;
		}
		
	}
}
