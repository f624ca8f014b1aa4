/*
 * Builds WMI requests from global settings, per-node settings and a username/password credential,
 * and uses them to probe a node. ValidateNode decides whether the target answers as a Windows
 * host, and GetSysName reads its host name. Manager is a static, replaceable IWmiManager used by
 * Query; when nothing is assigned it falls back to the WmiManagerAdapter singleton.
 * CreateWmiRequest and QueryWMI both pass their request through TryOverrideWmiRootNamespace, so a
 * positive override index redirects it to a numbered root namespace.
 */
using System;
using System.Data;
using System.Linq;
using System.Management;
using System.Net;
using Newtonsoft.Json.Linq;
using ValteMex.Common.Net;
using ValteMex.Logging;
using ValteMex.Net.WMI;
using ValteMex.Orion.Common;
using ValteMex.Orion.Core.SharedCredentials.Credentials;

namespace ValteMex.Orion.Pollers.Framework.WMI
{
	public class WmiHelper
	{
		private const string WMI_EXCEPTION_MESSAGE = "ValidateWmiNode encountered a WmiException while validating Wmi node";
		private const string UNKNOWN_EXCEPTION_MESSAGE = "ValidateWmiNode encountered an unkown exception while validating Wmi node";
		private static readonly Log log = new Log();
		/// <summary>
		/// One static value is shared by every caller in the process; null means the adapter
		/// singleton is used.
		/// </summary>
		private static IWmiManager wmimanager;

		public static IWmiManager Manager
		{
			get
			{
				if (wmimanager != null)
				{
					return wmimanager;
				}
				return WmiManagerAdapter.Instance;
			}
			set
			{
				wmimanager = value;
			}
		}

		/// <summary>
		/// Returns null when the credential is null (a warning is logged) or when its Username is
		/// null or empty, so the request's Credential can end up null.
		/// </summary>
		public static NetworkCredential GetNetworkCredential(UsernamePasswordCredential wmiCred)
		{
			if (wmiCred != null)
			{
				if (!string.IsNullOrEmpty(wmiCred.Username))
				{
					return NetworkCredentialHelper.GetNetworkCredential(wmiCred.Username, wmiCred.Password);
				}
			}
			else
			{
				log.Warn("WmiHelper.GetNetworkCredential WmiCredential was null");
			}
			return null;
		}

		public static IDataReader Query(WmiRequest request)
		{
			return Manager.Query(request);
		}

		public static WmiRequest CreateWmiRequest(ObjectQuery query, WmiGlobalSettings globalSettings, WmiSettings settings, UsernamePasswordCredential wmiCredential)
		{
			if (query == null)
			{
				throw new ArgumentNullException("query");
			}
			if (globalSettings == null)
			{
				throw new ArgumentNullException("globalSettings");
			}
			if (settings == null)
			{
				throw new ArgumentNullException("settings");
			}
			if (wmiCredential == null)
			{
				throw new ArgumentNullException("wmiCredential");
			}
			WmiRequest wmiRequest = new WmiRequest
			{
				TargetComputer = (globalSettings.LocalMode ? "127.0.0.1" : settings.TargetIP.ToString()),
				Credential = GetNetworkCredential(wmiCredential),
				ObjectQuery = query,
				Retries = globalSettings.WmiRetries,
				RetryInterval = globalSettings.WmiRetryInterval,
				AutoCorrectRDNSInconsistency = globalSettings.WmiAutoCorrectRDNSInconsistency,
				WmiAuthenticationMode = settings.WmiAuthenticationMode
			};
			TryOverrideWmiRootNamespace(wmiRequest, globalSettings.WmiDefaultRootNamespaceOverrideIndex);
			log.DebugFormat("CreateWmiRequest Request:{0}", wmiRequest);
			return wmiRequest;
		}

		/// <summary>
		/// Rows are scanned in order. A non-empty Manufacturer gives true if it contains Microsoft
		/// or Windows (case-insensitive); otherwise the next row is tried. An empty Manufacturer
		/// with a Version decides through IsWindows2000OrAbove. If no row decides, the result is
		/// false. Errors are logged and give false unless reThrowException is set.
		/// </summary>
		public static bool ValidateNode(WmiGlobalSettings globalSettings, WmiSettings settings, UsernamePasswordCredential wmiCredential, bool reThrowException)
		{
			if (globalSettings == null)
			{
				throw new ArgumentNullException("globalSettings");
			}
			if (settings == null)
			{
				throw new ArgumentNullException("settings");
			}
			if (wmiCredential == null)
			{
				throw new ArgumentNullException("wmiCredential");
			}
			bool result = false;
			try
			{
				log.Verbose("Preparing Wmi Request");
				WmiRequest request = CreateWmiRequest(WmiQueryBuilder.GetSelectQuery("Win32_OperatingSystem", new string[] { "Manufacturer", "Version" }), globalSettings, settings, wmiCredential);
				log.Verbose("Calling Host With Query");
				// The query goes through a new WmiManager instance, not through Manager, so an
				// IWmiManager assigned there is not used here.
				using (IDataReader wmiReader = new WmiManager().Query(request))
				{
					log.Verbose("Reading results from Host");
					while (wmiReader.Read())
					{
						string text = WmiReaderHelper.ReadValue<string>(wmiReader, "Manufacturer");
						string text2 = WmiReaderHelper.ReadValue<string>(wmiReader, "Version");
						if (!string.IsNullOrEmpty(text))
						{
							if (text.IndexOf("Microsoft", StringComparison.OrdinalIgnoreCase) == -1 && text.IndexOf("Windows", StringComparison.OrdinalIgnoreCase) == -1)
							{
								continue;
							}
							result = true;
							break;
						}
						if (!string.IsNullOrEmpty(text2))
						{
							// A Version string that cannot be parsed throws here, and the generic
							// catch below handles it.
							result = OSVersionHelper.IsWindows2000OrAbove(new Version(text2));
							break;
						}
					}
				}
				log.Verbose("End Reading results from Host");
			}
			catch (WmiExceptionBase wmiExceptionBase)
			{
				if (reThrowException)
				{
					throw;
				}
				log.Error("ValidateWmiNode encountered a WmiException while validating Wmi node", wmiExceptionBase);
			}
			catch (Exception ex)
			{
				if (reThrowException)
				{
					throw;
				}
				log.Error("ValidateWmiNode encountered an unkown exception while validating Wmi node", ex);
			}
			log.DebugFormat(result ? "Node:{0} validated as WMI capable!" : "Unable to Validate Node:{0} as WMI capable!", settings.TargetIP);
			return result;
		}

		/// <summary>
		/// Tries win32_computersystem.DNShostname first, then Win32_OperatingSystem.CSName. Returns
		/// null when both are null or empty. Query errors never reach the caller, because QueryWMI
		/// catches them.
		/// </summary>
		public static string GetSysName(WmiGlobalSettings globalSettings, WmiSettings settings, UsernamePasswordCredential wmiCredential)
		{
			if (globalSettings == null)
			{
				throw new ArgumentNullException("globalSettings");
			}
			if (settings == null)
			{
				throw new ArgumentNullException("settings");
			}
			if (wmiCredential == null)
			{
				throw new ArgumentNullException("wmiCredential");
			}
			log.DebugFormat("Sending WmiQuery for DNShostname IP [{0}]", settings.TargetIP);
			string text = QueryWMI(globalSettings, settings, wmiCredential, "win32_computersystem", "DNShostname");
			if (!string.IsNullOrEmpty(text))
			{
				return text;
			}
			log.Debug((object)"DNShostname query failed, sending query for CSName");
			text = QueryWMI(globalSettings, settings, wmiCredential, "Win32_OperatingSystem", "CSName");
			if (!string.IsNullOrEmpty(text))
			{
				return text;
			}
			log.DebugFormat("Unable to retrieve sysname on {0}", settings.TargetIP);
			return null;
		}

		/// <summary>
		/// Returns the property from the first row, or null when there are no rows or the query
		/// throws; errors are logged at Debug. It always targets settings.TargetIP, even in
		/// LocalMode. It sets no Retries or RetryInterval, and it converts the credential without
		/// the empty-username check in GetNetworkCredential.
		/// </summary>
		private static string QueryWMI(WmiGlobalSettings globalSettings, WmiSettings settings, UsernamePasswordCredential wmiCredential, string className, string properyName)
		{
			log.DebugFormat("Sending WmiQuery for IP [{0}]", settings.TargetIP);
			try
			{
				SelectQuery selectQuery = WmiQueryBuilder.GetSelectQuery(className, new string[] { properyName });
				WmiRequest request = new WmiRequest
				{
					Credential = NetworkCredentialHelper.GetNetworkCredential(wmiCredential.Username, wmiCredential.Password),
					TargetComputer = settings.TargetIP.ToString(),
					ObjectQuery = selectQuery,
					AutoCorrectRDNSInconsistency = globalSettings.WmiAutoCorrectRDNSInconsistency,
					WmiAuthenticationMode = settings.WmiAuthenticationMode
				};
				TryOverrideWmiRootNamespace(request, globalSettings.WmiDefaultRootNamespaceOverrideIndex);
				using (IDataReader wmiReader = new WmiManager().Query(request))
				{
					while (wmiReader.Read())
					{
						string text = WmiReaderHelper.ReadValue<string>(wmiReader, properyName);
						log.DebugFormat("Recieved property {0} = [{1}] for IP [{2}]", properyName, text, settings.TargetIP);
						return text;
					}
				}
			}
			catch (WmiExceptionBase wmiExceptionBase)
			{
				log.Debug((object)"ValidateWmiNode encountered a WmiException while validating Wmi node", wmiExceptionBase);
			}
			catch (Exception ex)
			{
				log.Debug((object)"ValidateWmiNode encountered an unkown exception while validating Wmi node", ex);
			}
			log.DebugFormat("Query failed for {0}.{1} on {2}", className, properyName, settings.TargetIP);
			return null;
		}

		/// <summary>
		/// An index of 0 or less keeps the default namespace; an index of 3, for example, gives
		/// root\WMIResponder3. Callers here ignore the bool result.
		/// </summary>
		private static bool TryOverrideWmiRootNamespace(WmiRequest wmiRequest, int wmiDefaultRootNamespaceOverrideIndex)
		{
			if (wmiDefaultRootNamespaceOverrideIndex > 0)
			{
				wmiRequest.RootNamespace = $"root\\WMIResponder{wmiDefaultRootNamespaceOverrideIndex}";
				return true;
			}
			return false;
		}
	}
}
