/*
 * Node feature holding the virtualization roles found for a device; VirtualizationRoleProvider
 * creates it and appends to Roles. Equality treats the roles as a multiset, and the hash sums the
 * role hashes, so neither depends on list order.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using ValteMex.Orion.Topology.Framework.Common;
using ValteMex.Orion.Topology.Framework.Engine;

namespace ValteMex.Orion.Topology.Calculation.Features
{
	public sealed class VirtualizationDevice : IFeature, IEquatable<VirtualizationDevice>, IGetHash
	{
		/// <summary>
		/// Callers change this list in place, so equality and the hash follow its current contents.
		/// </summary>
		public List<VirtualizationRole> Roles { get; private set; }
		
		public VirtualizationDevice()
		{
			Roles = new List<VirtualizationRole>();
		}

		public int FeatureID
		{
			get { return NtmKnownTopologyFeatures.VirtualizationDevice; }
		}

		public override int GetHashCode()
		{
			return this.ComputeHashBySum();
		}

		public int GetHash()
		{
			return GetHashCode();
		}

		public bool Equals(VirtualizationDevice other)
		{
			if (other == null)
			{
				return false;
			}

			// Both lists must hold the same roles the same number of times, in any order.
			if(Roles.Count != other.Roles.Count || Roles.Any(role => Roles.Count(r => r.Equals(role)) != other.Roles.Count(a => a.Equals(role))))
			{
				return false;
			}

			return true;
		}

		public override bool Equals(object obj)
		{
			return Equals(obj as VirtualizationDevice);
		}

		public override string ToString()
		{
			return "Virtualization device";
		}

		/// <summary>
		/// Summing gives the same hash for any order of roles, matching Equals; an empty list
		/// hashes to 0.
		/// </summary>
		private int ComputeHashBySum()
		{
			int sum = 0;

			foreach (var item in this.Roles)
			{
				sum += item.GetHashCode();
			}

			return sum;
		}
	}
}
