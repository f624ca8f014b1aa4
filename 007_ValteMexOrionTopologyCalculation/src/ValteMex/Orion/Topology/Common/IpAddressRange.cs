using System;

namespace ValteMex.Orion.Topology.Common
{
	/// <summary>
	/// An inclusive range of IPv4 addresses, both ends given as text.
	/// </summary>
	public class IpAddressRange : IEquatable<IpAddressRange>
	{
		public IpAddressRange()
		{
		}

		public IpAddressRange(string start, string end)
		{
			Start = start;
			End = end;
		}

		public string Start { get; set; }

		public string End { get; set; }

		public bool Equals(IpAddressRange other)
		{
			if (other == null)
			{
				return false;
			}

			// Ordinal text comparison, so the same address written differently, for example with
			// leading zeros, is not equal.
			return string.Equals(Start, other.Start, StringComparison.Ordinal) && string.Equals(End, other.End, StringComparison.Ordinal);
		}

		public override bool Equals(object obj)
		{
			return Equals(obj as IpAddressRange);
		}

		public override int GetHashCode()
		{
			// XOR makes a range and its reverse hash alike. A null end hashes like an empty
			// string, though Equals tells them apart.
			return (Start ?? string.Empty).GetHashCode() ^ (End ?? string.Empty).GetHashCode();
		}

		public override string ToString()
		{
			return Start + " - " + End;
		}
	}
}
