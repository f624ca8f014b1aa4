using System.Net;
using System.Threading.Tasks;

using ValteMex.Net.ICMP;

namespace ValteMex.Orion.Pollers.Framework.ICMP
{
	/// <summary>
	/// Ping transport used by IcmpHelper; it can be replaced for tests.
	/// </summary>
	public interface IIcmpManager
	{
		/// <summary>
		/// Sends an ICMP ping packet returns the response time.  Must be run as root.
		/// </summary>
		/// <exception cref="IcmpResponseException">Unable to contact host.</exception>
		EchoResponse Echo(IPAddress address, EchoRequest requestInfo);

		/// <summary>
		/// Sends an ICMP ping packet returns the response time.  Must be run as root.
		/// </summary>
		/// <exception cref="IcmpResponseException">Unable to contact host.</exception>
		Task<EchoResponse> EchoAsync(IPAddress address, EchoRequest requestInfo);
	}
}
