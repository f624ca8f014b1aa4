/*
 * Finds and creates poller types through the shared object type factory, keying each supported
 * type by the PollerType string that an instance of that type reports.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using ValteMex.Orion.Core.Strings;

namespace ValteMex.Orion.Pollers.Framework
{
	public class PollerFactory : ObjectTypeFactoryBase<PollerFactory>, IPollerFactory
	{
		public static IPollerFactory GetInstance()
		{
			return (IPollerFactory)_GetInstance();
		}


		public PollerFactory()
			: base(new PollerTypeProvider())
		{
		}

		public IPoller CreatePoller(string pollerType)
		{
			return (IPoller)CreateObjectInstance(pollerType);
		}

		/// <summary>
		/// The pattern is matched case-insensitively and without anchors, so "icmp" selects any
		/// type whose PollerType contains ICMP anywhere. Every known type is instantiated to read
		/// its description, and instances that don't match are dropped. Null or empty input throws.
		/// </summary>
		public IEnumerable<IPoller> CreatePollers(string pollerTypeRegex)
		{
			if (string.IsNullOrEmpty(pollerTypeRegex))
			{
				throw new ArgumentNullException("pollerTypeRegex");
			}

			var regex = new Regex(pollerTypeRegex,
												 RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

			var pollers = new List<IPoller>();
			foreach (var type in GetObjectTypes())
			{
				var poller = (IPoller)Activator.CreateInstance(type);
				if (regex.IsMatch(poller.Description.PollerType))
				{
					pollers.Add(poller);
				}
			}

			return pollers;
		}
		public Type GetPollerTypeByName(string pollerType)
		{
			return GetObjectTypeByName(pollerType);
		}

		private class PollerTypeProvider : ObjectTypeProviderBase
		{
			protected override string GetTypeIdentifier(Type type)
			{
				// Reading the identifier needs a live instance, so each poller type needs a public
				// parameterless constructor.
				var plugin = (IPoller)Activator.CreateInstance(type);
				return plugin.Description.PollerType;
			}

			protected override bool IsSupportedType(Type type)
			{
				// Matching is by the interface's full name, not by type identity.
				return type.GetInterface(IPollerTypeName, false) != null;
			}
		}

		static string IPollerTypeName = typeof(IPoller).FullName;
	}
}
