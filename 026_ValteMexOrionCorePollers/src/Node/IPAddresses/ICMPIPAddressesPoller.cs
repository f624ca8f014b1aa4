/*
 * Polls a node for its list of IP addresses, starting from the node's configured address string.
 * The poll parses that string, asks Helper for the addresses tied to it, turns each into text,
 * drops duplicates with NodeIPAddress.Comparer and stores the array in an IPAddressesResults.
 * Inventory reports the poller as supported without contacting the node.
 */
using System.Net;
using System.Net.NetworkInformation;
using System.Linq;

using ValteMex.Logging;
using ValteMex.Orion.Core.Pollers.Node.IPAddresses;
using ValteMex.Orion.Core.Pollers.Node.Results;
using ValteMex.Orion.Pollers.Framework;
using ValteMex.Orion.Pollers.Framework.ICMP;

namespace ValteMex.Orion.Core.Pollers.Node.IPAddresses
{
	public class ICMPIPAddressesPoller : IPAddressesPollerBase
	{
		public const string PollerType = "N.IPAddress.ICMP.Generic";

		public override PollerDescription Description
		{
			get
			{
				return new PollerDescription()
				{
					PollerType = PollerType,
					ResultType = typeof(IPAddressesResults).Name
				};
			}
		}

		protected override InventoryPollerResult DoInventory()
		{
			return InventoryPollerResult.SupportedResult;
        }

        protected override PollerResultBase DoPoll()
        {
            LogPoll();

            // Starting at Failed means an unparsable address or a null array from Helper falls
            // straight through to the return with no extra branches.
            var result = new IPAddressesResults() { Outcome = ResultState.Failed };

            IPAddress ipAddress;

            if (IPAddress.TryParse(IpAddress, out ipAddress))
            {
                //Execute poll
                IPAddress[] ipaddresses = Helper.GetAddresses(ipAddress);

                // A null array leaves NodeIPAddresses unset, but an empty array still gives
                // Success with an empty list.
                if (ipaddresses != null)
                {
                    //Set object for result
                    result.NodeIPAddresses =
                        ipaddresses.Select(addr => new NodeIPAddress() { IPAddress = addr.ToString() })
                        .Distinct(new NodeIPAddress.Comparer())
                        .ToArray();

                    //Set outcome
                    result.Outcome = ResultState.Success;
                }
            }

            //Return poll result
            return result;
        }
    }
}
