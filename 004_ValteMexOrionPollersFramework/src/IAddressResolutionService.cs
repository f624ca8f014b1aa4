using System.Net;
using System.Threading.Tasks;

//Plugin assemblies should not use the net.dns assembly.  Rather they should use native .NET
//calls to DNS (to avoid dealing with DNS queues, etc...).  They can reverse DNS lookups
//using "System.Net.Dns" and forward DNS lookups using "System.Net.Endpoint".

namespace ValteMex.Orion.Pollers.Framework
{
	/// <summary>
	/// Forward and reverse name resolution for plugins; a null result means the lookup failed or
	/// found nothing.
	/// </summary>
	public interface IAddressResolutionService
	{
		/// <summary>
		/// Async based name resolution
		/// </summary>
		/// <param name="hostname">Hostname -> This hostname will be resolved to IP, if resolved IP differs from currentIP then the new IP is returned. NO NULL ALLOWED!</param>
		/// <param name="currentIP">Current IP -> This IP will be returned if resolution of hostname ends with same value.</param>
		/// <param name="preferedAddressType">Preferred address family type.</param>
		/// <returns>IPAddress from the hostname or null if there's no such hostname available or in case of error.</returns>
		Task<IPAddress> LookupAddressAsync(string hostname, IPAddress currentIP, int preferedAddressType);

		/// <summary>
		/// Name resolution
		/// </summary>
		/// <param name="hostname">Hostname -> This hostname will be resolved to IP, if resolved IP differs from currentIP then the new IP is returned. NO NULL ALLOWED!</param>
		/// <param name="currentIP">Current IP -> This IP will be returned if resolution of hostname ends with same value.</param>
		/// <param name="preferedAddressType">Preferred address family type.</param>
		/// <returns>IPAddress from the hostname or null if there's no such hostname available or in case of error.</returns>
		IPAddress LookupAddress(string hostname, IPAddress currentIP, int preferedAddressType);

		/// <summary>
		/// Async based hostname resolution.
		/// </summary>
		/// <param name="ipAdress">valid IP address -> IP will be compared with current hostname, if DNS lookup returns different hostname then the new one is returned. NO NULL ALLOWED!</param>
		/// <param name="currentHostName">valid hostname -> This hostname will be returned everytime when reverse lookup is successfull and value of currentHostname is equal to the result of the reverse lookup (or null if useNetBios flag is false)</param>
		/// <param name="useNetBios">if flag is true windows default NetBIOS is used instead of FQDN.</param>
		/// <returns>Null if flag useNetBios is false, string with NetBIOS hostname or FQDN.</returns>
		Task<string> LookupNameAsync(IPAddress ipAddress, string currentHostName, bool useNetBios);

		/// <summary>
		/// Hostname resolution.
		/// </summary>
		/// <param name="ipAdress">valid IP address -> IP will be compared with current hostname, if DNS lookup returns different hostname then the new one is returned. NO NULL ALLOWED!</param>
		/// <param name="currentHostName">valid hostname -> This hostname will be returned everytime when reverse lookup is successfull and value of currentHostname is equal to the result of the reverse lookup (or null if useNetBios flag is false)</param>
		/// <param name="useNetBios">if flag is true windows default NetBIOS is used instead of FQDN.</param>
		/// <returns>Null if flag useNetBios is false, string with NetBIOS hostname or FQDN.</returns>
		string LookupName(IPAddress ipAddress, string currentHostName, bool useNetBios);
	}
}
