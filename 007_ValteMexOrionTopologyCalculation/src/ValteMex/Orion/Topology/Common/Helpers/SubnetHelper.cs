using System.Net;
using ValteMex.Orion.Core.Models.Discovery;

namespace ValteMex.Orion.Topology.Common.Helpers
{
	public static class SubnetHelper
	{
		/// <summary>
		/// The network address and the broadcast address of an IPv4 subnet: 10.1.2.0 with mask
		/// 255.255.255.0 gives 10.1.2.0 and 10.1.2.255.
		/// </summary>
		public static void GetStartEndAddressForSubnet(Subnet subnet, out IPAddress start, out IPAddress end)
		{
			var ip = IPAddress.Parse(subnet.SubnetIP).GetAddressBytes();
			var mask = IPAddress.Parse(subnet.SubnetMask).GetAddressBytes();
			var first = new byte[4];
			var last = new byte[4];
			for (int i = 0; i < 4; i++)
			{
				first[i] = (byte)(ip[i] & mask[i]);
				last[i] = (byte)(ip[i] | ~mask[i]);
			}

			start = new IPAddress(first);
			end = new IPAddress(last);
		}
	}
}
