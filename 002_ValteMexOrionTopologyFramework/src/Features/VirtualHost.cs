/*
 * A marker feature with id 340 that has one shared instance and a private constructor. Any two
 * VirtualHost references compare equal and hash to 1, so a hash set can hold it at most once.
 */
using System;
using ValteMex.Orion.Topology.Framework.Engine;

namespace ValteMex.Orion.Topology.Framework.Features
{
	public sealed class VirtualHost : IFeature, IEquatable<VirtualHost>, IGetHash
	{
		public static readonly VirtualHost Instance = new VirtualHost();

		private VirtualHost()
		{ }

		public int FeatureID
		{
			get { return 340; }
		}

		public override int GetHashCode()
		{
			return 1; // because it's a single instance
		}

		public int GetHash()
		{
			return GetHashCode();
		}

		public bool Equals(VirtualHost other)
		{
			if (other == null)
				return false;

			// Only the shared instance can exist, so any non-null VirtualHost equals this one.
			return true;
		}

		public override bool Equals(object obj)
		{
			return Equals(obj as VirtualHost);
		}

		public override string ToString()
		{
			return "Virtual host";
		}
	}
}
