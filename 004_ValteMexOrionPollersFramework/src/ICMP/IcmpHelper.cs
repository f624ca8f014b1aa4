using System;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

using ValteMex.Net.ICMP;
using ValteMex.Orion.Core.Strings;

namespace ValteMex.Orion.Pollers.Framework.ICMP
{
	public class IcmpHelper
	{
		public const int STAT_NORESPONSE = -1;
		public const int STAT_UNKNOWN = -2;
		/// <summary>
		/// Left null unless a caller assigns a manager, for example a test double.
		/// </summary>
		private static IIcmpManager icmpmanager;
		public static IIcmpManager Manager
		{
			get
			{
				// Falls back to the shared adapter whenever no manager has been assigned,
				// including after it is set back to null.
				return icmpmanager != null ? icmpmanager : IcmpManagerAdapter.Instance;
			}
			set
			{
				icmpmanager = value;
			}
		}

		/// <summary>
		/// Sends an ICMP ping packet returns the response time.  Must be run as root.
		/// </summary>
		/// <param name="targetIP">IP to Ping.</param>
		/// <param name="globalSettings">Settings that determine timeout, retries, and skipping ping for unreachable status.</param>
		/// <returns>Response Time</returns>
		/// <exception cref="IcmpResponseException">Unable to contact host.</exception>
		public static long Echo(IPAddress targetIP, IcmpGlobalSettings globalSettings)
		{
			// Only the argument order differs; the overload below does the work, including the
			// retries.
			return Echo(globalSettings, targetIP);
		}

		/// <summary>
		/// Sends an ICMP ping packet returns the response time.  Must be run as root.
		/// </summary>
		/// <param name="targetIP">IP to Ping.</param>
		/// <param name="request">Data to send.</param>
		/// <returns>Response Time</returns>
		/// <exception cref="IcmpResponseException">Unable to contact host.</exception>
		public static long Echo(IPAddress targetIP, EchoRequest request)
		{
			if (targetIP == null) throw new ArgumentNullException("targetIP");
			if (request == null) throw new ArgumentNullException("request");

			// This overload sends exactly one request and never retries.
			var response = Manager.Echo(targetIP, request);

			if (response.ErrorCodeEnum == Errors.Success)
				return response.ResponseTime;
			else
				throw new IcmpResponseException(response);
		}

		/// <summary>
		/// Sends an ICMP ping packet returns the response time.  Must be run as root.
		/// </summary>
		/// <param name="globalSettings">Settings that determine timeout, retries, and skipping ping for unreachable status.</param>
		/// <param name="settings">Contains targetIP</param>
		/// <returns>Response Time</returns>
		/// <exception cref="IcmpResponseException">Unable to contact host.</exception>
		public static long Echo(IcmpGlobalSettings globalSettings, IcmpSettings settings)
		{
			if (settings == null) throw new ArgumentNullException("settings");

			// A null TargetIP inside settings is caught by the overload below.
			return Echo(globalSettings, settings.TargetIP);
		}

		/// <summary>
		/// Sends an ICMP ping packet returns the response time.  Must be run as root.
		/// </summary>
		/// <param name="globalSettings">Settings that determine timeout, retries, and skipping ping for unreachable status.</param>
		/// <param name="targetIP">IP to ping.</param>
		/// <returns>Response Time</returns>
		/// <exception cref="IcmpResponseException">Unable to contact host.</exception>
		public static long Echo(IcmpGlobalSettings globalSettings, IPAddress targetIP)
		{
			if (globalSettings == null) throw new ArgumentNullException("globalSettings");
			if (targetIP == null) throw new ArgumentNullException("targetIP");

			var request = new EchoRequest
						  {
							  Payload = globalSettings.IcmpPayload,
							  Timeout = globalSettings.Timeout
						  };

			// IPv6 targets need an explicit IPv6 source address; IPv4 requests leave the source
			// unset.
			if (targetIP.AddressFamily == AddressFamily.InterNetworkV6)
				request.SourceAddressV6 = IPAddress.IPv6Any;

			// Counts failed attempts; the loop runs RetryCount + 1 times, so a retry count of 2
			// allows three pings.
			var badPolls = 0;
			EchoResponse response;

			do
			{
				response = Manager.Echo(targetIP, request);
				if (response.ErrorCodeEnum == Errors.Success)
				{
					return response.ResponseTime;
				}
				// A zero or negative retry count still sends one ping, because the condition is
				// checked only after the first attempt.
				++badPolls;
			} while (badPolls <= globalSettings.ResponseTimeRetryCount);

			// Only the last failed response is reported; earlier failure codes are discarded.
			throw new IcmpResponseException(response);
		}

		/// <summary>
		/// Attempts to translates a response error code. If it fails, it simply returns a generic 'unknown' error code.
		///  Use TryTranslateResponseErrorCode for...you know...trying. If you just really need SOME error message, this is your guy.
		/// </summary>
		/// <param name="errorCode">The error code as might be retrieved from <see cref="EchoResponse.ErrorCode" /></param>
		/// <returns>Translated error message or a falback message</returns>
		public static string TranslateResponseErrorCode(uint errorCode)
		{
			try
			{
				// An unknown code gets the generic message, and any exception while looking it up
				// does the same, so this never throws.
				return TranslateWellKnowErrorCode(errorCode) ?? Resources.CollectorLIBCODE_MZ0_21;
			}
			catch (Exception)
			{
				return Resources.CollectorLIBCODE_MZ0_21;
			}
		}

		/// <summary>
		/// This one will give you an error message for a windows error code that is common for icmp response
		/// </summary>
		/// <param name="errorCode">The error code as might be retrieved from <see cref="EchoResponse.ErrorCode" /></param>
		/// <param name="errorMessage">Either a translated error code object ot a NULL if the errorcode is unknown</param>
		/// <returns>TRUE if we were able to translate the error code.</returns>
		public static bool TryTranslateResponseErrorCode(uint errorCode, out string errorMessage)
		{
			// Unknown codes give null and false; Success gives an empty string and true.
			errorMessage = TranslateWellKnowErrorCode(errorCode);
			return errorMessage != null;
		}

		private static string TranslateWellKnowErrorCode(uint errorCode)
		{
			// Any code outside the listed cases, including values with no matching enum member,
			// falls to default and returns null.
			switch ((Errors) errorCode)
			{
				case Errors.Success:
					// Success maps to an empty string rather than null, so it still counts as
					// translated.
					return string.Empty;
				case Errors.IP_BUF_TOO_SMALL:
					return Resources.CollectorLIBCODE_MZ0_1;
				case Errors.IP_DEST_NET_UNREACHABLE:
					return Resources.CollectorLIBCODE_MZ0_2;
				case Errors.IP_DEST_HOST_UNREACHABLE:
					return Resources.CollectorLIBCODE_MZ0_3;
				case Errors.IP_DEST_PROT_UNREACHABLE:
					return Resources.CollectorLIBCODE_MZ0_4;
				case Errors.IP_DEST_PORT_UNREACHABLE:
					return Resources.CollectorLIBCODE_MZ0_5;
				case Errors.IP_NO_RESOURCES:
					return Resources.CollectorLIBCODE_MZ0_6;
				case Errors.IP_BAD_OPTION:
					return Resources.CollectorLIBCODE_MZ0_7;
				case Errors.IP_HW_ERROR:
					return Resources.CollectorLIBCODE_MZ0_8;
				case Errors.IP_PACKET_TOO_BIG:
					return Resources.CollectorLIBCODE_MZ0_9;
				case Errors.IP_REQ_TIMED_OUT:
					return Resources.CollectorLIBCODE_MZ0_10;
				case Errors.IP_BAD_REQ:
					return Resources.CollectorLIBCODE_MZ0_11;
				case Errors.IP_BAD_ROUTE:
					return Resources.CollectorLIBCODE_MZ0_12;
				case Errors.IP_TTL_EXPIRED_TRANSIT:
					return Resources.CollectorLIBCODE_MZ0_13;
				case Errors.IP_TTL_EXPIRED_REASSEM:
					return Resources.CollectorLIBCODE_MZ0_14;
				case Errors.IP_PARAM_PROBLEM:
					return Resources.CollectorLIBCODE_MZ0_15;
				case Errors.IP_SOURCE_QUENCH:
					return Resources.CollectorLIBCODE_MZ0_16;
				case Errors.IP_OPTION_TOO_BIG:
					return Resources.CollectorLIBCODE_MZ0_17;
				case Errors.IP_BAD_DESTINATION:
					return Resources.CollectorLIBCODE_MZ0_18;
				case Errors.IP_GENERAL_FAILURE:
					return Resources.CollectorLIBCODE_MZ0_19;
				case Errors.IP_PENDING:
					return Resources.CollectorLIBCODE_MZ0_20;
				default:
					return null;
			}
		}

		/// <summary>
		/// Sends an ICMP ping packet returns the response time.  Must be run as root.
		/// </summary>
		/// <param name="globalSettings">Settings that determine timeout, retries, and skipping ping for unreachable status.</param>
		/// <param name="targetIP">IP to ping.</param>
		/// <returns>Response Time</returns>
		/// <exception cref="IcmpResponseException">Unable to contact host.</exception>
		public static async Task<long> EchoAsync(IcmpGlobalSettings globalSettings, IPAddress targetIP)
		{
			// Same steps as the synchronous version, except each attempt is awaited.
			if (globalSettings == null)
				throw new ArgumentNullException("globalSettings");

			if (targetIP == null)
				throw new ArgumentNullException("targetIP");

			EchoRequest request = new EchoRequest
			{
				Payload = globalSettings.IcmpPayload,
				Timeout = globalSettings.Timeout
			};

			if (targetIP.AddressFamily == AddressFamily.InterNetworkV6)
				request.SourceAddressV6 = IPAddress.IPv6Any;

			// The retry rule matches Echo: RetryCount + 1 attempts in total, and at least one.
			int badPolls = 0;
			EchoResponse responseInfo;

			do
			{
				responseInfo = await Manager.EchoAsync(targetIP, request);
				if (responseInfo.ErrorCodeEnum == Errors.Success)
				{
					return responseInfo.ResponseTime;
				}
				++badPolls;
			} while (badPolls <= globalSettings.ResponseTimeRetryCount);

			throw new IcmpResponseException(responseInfo);
		}
	}
}
