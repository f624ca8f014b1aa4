/*
 * Wraps an interface name in an NString and compares, hashes and prints it through that NString.
 * TryCreate gives null whenever NString.Create gives null, so the wrapped value is never null.
 * Callers therefore have to check the result of TryCreate before use.
 */
using System;
using ValteMex.Orion.Topology.Framework.Common;
using ValteMex.Orion.Topology.Framework.Engine;

namespace ValteMex.Orion.Topology.Framework.Features
{
	public sealed class IfName : IEquatable<IfName>, IGetHash
	{
		readonly NString _value;

		public static IfName TryCreate(string input)
		{
			var value = NString.Create(input);
			if (value == null)
				return null;

			return new IfName(value);
		}

		IfName(NString value)
		{
			_value = value;
		}

		public bool Equals(IfName other)
		{
			if (other == null)
				return false;

			return _value.Equals(other._value);
		}

		public override bool Equals(object obj)
		{
			return Equals(obj as IfName);
		}

		public override int GetHashCode()
		{
			return _value.GetHashCode();
		}

		public int GetHash()
		{
			return GetHashCode();
		}

		public override string ToString()
		{
			return _value.ToString();
		}
	}
}
