/*
 * Sets one feature of any IEquatable feature type on a node, chosen by the node's IP addresses.
 * CreateByIpAddressToOneFeature builds an IP-to-feature table from caller items through the two
 * getter delegates. The returned provider looks up all of a node's IPs and sets the first distinct
 * match, but only if the node lacks that feature.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValteMex.Logging;
using ValteMex.Orion.Topology.Framework.Common;
using ValteMex.Orion.Topology.Framework.Common.Collections;
using ValteMex.Orion.Topology.Framework.Engine;
using ValteMex.Orion.Topology.Framework.Features;

namespace ValteMex.Orion.Topology.Framework.Actions.FeatureProviders
{
	public static class GenericFeatureProvider
	{
		private sealed class GenericAddFeatureByIp<T> :
			IFeatureProvider where T : IFeature, IEquatable<T>
		{
			private readonly Dictionary<IpAddress, T> ipToFeature;

			public GenericAddFeatureByIp(Dictionary<IpAddress, T> ipToFeature)
			{
				this.ipToFeature = ipToFeature;
			}

			public bool AddFeatures(INode node)
			{
				var ipAddresses = node.GetFeature<IpAddressList>().Value;

				var features = ipToFeature.GetDistinctValuesForKeys(ipAddresses);

				// Several distinct values across one node's IPs are warned about and listed at
				// info level, but the first one is still applied.
				if (features.Count > 1)
				{
					log.WarnFormat("Found more than one feature '{0}' for node {1}.", typeof(T).Name, node.Id);
					if (log.IsInfoEnabled)
					{
						foreach (var feat in features)
						{
							log.Info(feat.ToString());
						}
					}
				}
				var feature = features.FirstOrDefault();
				// No match yields false without touching the node; otherwise the result is what
				// SetFeatureIfMissing reports.
				return feature.IsNotNull() && node.SetFeatureIfMissing(feature);
			}

			private static readonly Log log = new Log();
		}

		public static IFeatureProvider CreateByIpAddressToOneFeature<T, TFeature>(
			IEnumerable<T> items,
			Func<T, IpAddress> addressGetFunc,
			Func<T, TFeature> featureGetFunc)
			where TFeature : class, IFeature, IEquatable<TFeature>
		{
			var ipToFeature = new Dictionary<IpAddress, TFeature>();
			foreach (var item in items)
			{
				var ip = addressGetFunc(item);
				var feature = featureGetFunc(item);
				// Null IPs or features are skipped. The first feature seen for an IP wins, and a
				// different later one is logged and dropped.
				if (ip != null && feature != null)
				{
					if (ipToFeature.ContainsKey(ip) && !ipToFeature[ip].IsEqual(feature))
					{
						log.WarnFormat("IP address '{0}' is already mapped to feature '{1}'. Rejected value '{2}'.", ip.ToString(), ipToFeature[ip].ToString(), feature.ToString());
					}
					else if (!ipToFeature.ContainsKey(ip))
					{
						ipToFeature.Add(ip, feature);
					}
				}
			}
			return new GenericAddFeatureByIp<TFeature>(ipToFeature);
		}

		private static readonly Log log = new Log();
	}
}
