/*
 * Turns a discovery job context into what a discovery run consumes: a configuration manager, a
 * credential store and, for a plugin set, an optional result manager for duplicate handling.
 * Configuration walks every plugin job description, registers it, and gathers its targets into one
 * static-endpoint section. It then adds SNMP, ICMP, WMI and key-value sections built from context
 * settings. The methods share no state, and each call builds fresh objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValteMex.Discovery;
using ValteMex.Discovery.Detection;
using ValteMex.Common.Security;
using ValteMex.Logging;
using ValteMex.Orion.Common;
using ValteMex.Orion.Core.Common;
using ValteMex.Orion.Core.Models.Discovery;
using ValteMex.Orion.Discovery.Contract.Configuration;
using ValteMex.Orion.Discovery.Contract.DiscoveryPlugin;
using ValteMex.Orion.Discovery.Contract.Interfaces;
using ValteMex.Orion.Discovery.Contract.Models;
using ValteMex.Orion.Discovery.Framework;
using ValteMex.Orion.Discovery.Framework.Deduplication;
using ValteMex.Orion.Discovery.Framework.Icmp;
using ValteMex.Orion.Discovery.Framework.Interfaces;
using ValteMex.Orion.Discovery.Framework.Model;
using ValteMex.Orion.Discovery.Framework.Snmp;
using ValteMex.Orion.Discovery.Framework.WMI;
using ValteMex.Orion.Discovery.Job.Interfaces;

namespace ValteMex.Orion.Discovery.Job.Discovery
{
	public partial class DiscoveryManager: IDiscoveryManager
	{
		public IConfigurationManager GetDiscoveryConfiguration(DiscoveryJobContext context)
		{
			var configManager = new DiscoveryConfigurationManager();

			// One section collects targets from all job descriptions, so endpoints from several
			// jobs end up in a single list.
			StaticEndpointConfigurationSection staticEndpoins = new StaticEndpointConfigurationSection();
			foreach (var jobDescription in context.PluginJobDescriptions)
			{
				configManager.AddJobDescription(jobDescription);

				var targetProvider = jobDescription as ITargetProvider;
				if (targetProvider != null)
				{
					foreach (var target in targetProvider.Targets)
					{
						var addressRange = target as IAddressRangeProvider;
						if (addressRange != null)
						{
							staticEndpoins.AddressEnumerators.Add(addressRange);
						}
						else
						{
							//if target is in range provider Add IP Address enumerator directly to discovery configuration
							//Else convert to Static endpoint configuration
							foreach (var ipAddress in target.EnumarateIpAdressess())
							{
								// Each address becomes its own element holding its string form, so
								// a 256-address target given this way yields 256 elements.
								staticEndpoins.Endpoints.Add(new StaticEndpointElement { IPAddress = ipAddress.ToString() });
							}
						}
					}

					//merge AddressRange providers if exist
					if (staticEndpoins.AddressEnumerators.Any())
					{
						// The list is copied before clearing because the merge reads the providers
						// the list is about to drop. The merge runs after each target provider, so
						// ranges already merged for earlier jobs are merged again with the new
						// ones.
						var original = staticEndpoins.AddressEnumerators.ToArray();
						staticEndpoins.AddressEnumerators.Clear();
						var dedupncAddresses = IpAddressRangeHelper.MergeRangeProviders(original);

						foreach (var addresses in dedupncAddresses)
						{
							staticEndpoins.AddressEnumerators.Add(addresses);
						}
					}
				}
			}

			// This is added once, after the loop, even when no job supplied targets, so the
			// section is then present but empty.
			configManager.AddSection(staticEndpoins.Key, staticEndpoins);

			// The timeout is cast from fractional milliseconds and truncates, so 1500.7 ms becomes
			// 1500. Convert.ToInt32 on the port throws rather than wrapping on a value it can't
			// represent.
			SnmpConfigurationSection snmpConfiguration = new SnmpConfigurationSection
			{
				RequestRetries = context.SnmpConfiguration.SnmpRetries,
				RequestTimeout = (int)context.SnmpConfiguration.SnmpTimeout.TotalMilliseconds,
				MaxReplies = context.SnmpConfiguration.MaxSnmpReplies,
				AgentPort = Convert.ToInt32(context.SnmpConfiguration.SnmpPort),
				PreferredSnmpVersion = context.SnmpConfiguration.PreferredSnmpVersion,
				VulnerabilityCheckDisabled = context.VulnerabilityCheckDisabled
			};
			configManager.AddSection("SnmpConfiguration", snmpConfiguration);

			IcmpConfigurationSection icmpConfiguration = new IcmpConfigurationSection
			{
				RequestTimeout = (int)context.IcmpTimeout.TotalMilliseconds
			};
			configManager.AddSection("IcmpConfiguration", icmpConfiguration);

			WmiConfigurationSection wmiConfiguration = new WmiConfigurationSection();
			// Only the first description that implements the WMI provider interface counts;
			// without one, the section keeps its defaults.
			IWmiConfigurationProvider wmiConfigProvider = context.PluginJobDescriptions.OfType<IWmiConfigurationProvider>().FirstOrDefault();
			if (wmiConfigProvider != null)
			{
				wmiConfiguration.WmiRetries = wmiConfigProvider.WmiRetries;
				wmiConfiguration.WmiRetryInerval = (int)wmiConfigProvider.WmiRetryInterval.TotalMilliseconds;
				wmiConfiguration.WmiAutoCorrectRDNSInconsistency = wmiConfigProvider.WmiAutoCorrectRDNSInconsistency;
            }
			configManager.AddSection("WmiConfiguration", wmiConfiguration);

			configManager.AddSection("KeyValueStorage", new KeyValueConfigurationSection());

			return configManager;
		}

		public ICredentialManager GetDiscoveryCredentialManager(DiscoveryJobContext context)
		{
			// Credentials from every provider are added in job-description order, and descriptions
			// that supply none are skipped.
			var credentials = new CredentialStore();
			foreach (var jobDescription in context.PluginJobDescriptions)
			{
				var credProvider = jobDescription as ICredentialProvider;
				if (credProvider != null)
				{
					foreach (var credential in credProvider.Credentials)
					{
						credentials.AddCredentials(credential);
					}
				}
			}
			return credentials;
		}

		internal static IDiscoveryProcessResultManager GetResultManager(IList<IDiscoveryPlugin> discoveryPlugin)
		{
			// A plugin may implement either provider interface on its own and contribute several
			// detectors or merge objects, which are flattened into arrays.
			var detectorList = discoveryPlugin.OfType<IDuplicateDetectorProvider>().SelectMany(item => item.CreateDetectors()).ToArray();
			var mergeList = discoveryPlugin.OfType<IDuplicateMergeProvider>().SelectMany(item => item.CreateMergeObjects()).ToArray();

			// Merge objects alone don't produce a manager: a plugin set with merges but no
			// detectors yields null, so callers must handle a null result.
			return detectorList.Length > 0 ? new DiscoveryProcessResultManager(detectorList, mergeList) : null; //No need to create result manager if nothing is defined
		}
	}
}
