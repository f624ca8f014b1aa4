/*
 * A marker feature with id 330 that has a single shared instance and a private constructor. Every
 * VirtualMachine reference compares equal to any other and hashes to 1, so a hash set never keeps
 * more than one.
 */
using System;
using ValteMex.Orion.Topology.Framework.Engine;

namespace ValteMex.Orion.Topology.Framework.Features
{
	public sealed class VirtualMachine : IFeature, IEquatable<VirtualMachine>, IGetHash
	{
		public static readonly VirtualMachine Instance = new VirtualMachine();

		private VirtualMachine()
		{}

		public int FeatureID
		{
			get { return 330; }
		}

		public override int GetHashCode()
		{
			return 1; // because it's a single instance
		}

		public int GetHash()
		{
			return GetHashCode();
		}

		public bool Equals(VirtualMachine other)
		{
			if (other == null)
				return false;

			// Only the shared instance can exist, so any non-null VirtualMachine is equal.
			return true;
		}

		public override bool Equals(object obj)
		{
			return Equals(obj as VirtualMachine);
		}

		public override string ToString()
		{
			return "Virtual machine";
		}
	}
}
