/*
 * Describes one virtualization role: a device type plus the guest addresses seen for it. Roles are
 * equal when their types match and their address lists hold the same strings the same number of
 * times, in any order.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ValteMex.Orion.Topology.Calculation.Features
{
	public class VirtualizationRole : IEquatable<VirtualizationRole>
	{
		public VirtualizationDeviceType Type { get; set; }

		public List<string> GuestAddresses { get; set; }

		public VirtualizationRole()
		{
			this.GuestAddresses = new List<string>();
		}

		public bool Equals(VirtualizationRole other)
		{
			if(other == null)
			{
				return false;
			}

			// Both lists must hold the same addresses the same number of times, in any order.
			if (GuestAddresses.Count != other.GuestAddresses.Count || GuestAddresses.Any(address => GuestAddresses.Count(a => a.Equals(address)) != other.GuestAddresses.Count(a => a.Equals(address))))
			{
				return false;
			}

			return Type.Equals(other.Type);
		}

		public override bool Equals(object obj)
		{
			return Equals(obj as VirtualizationRole);
		}

		public override int GetHashCode()
		{
			return this.ComputeHashBySum();
		}

		/// <summary>
		/// Adds each address hash to the type's hash, so order doesn't matter; an empty list hashes
		/// to the type's hash alone.
		/// </summary>
		private int ComputeHashBySum()
		{
			int sum = this.Type.GetHashCode();

			foreach (var item in this.GuestAddresses)
			{
				sum += item.GetHashCode();
			}

			return sum;
		}
	}
}
