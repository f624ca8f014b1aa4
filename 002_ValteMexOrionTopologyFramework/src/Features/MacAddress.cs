/*
 * Normalizes a hardware address to twelve uppercase hex digits and classifies it as empty,
 * broadcast, multicast or locally administered, or as special when any of these holds. TryCreate
 * strips every character that is not a letter or digit and then accepts only exactly twelve hex
 * digits. Because matching ignores case and the value is then uppercased, equality can be an exact
 * ordinal string compare.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using ValteMex.Orion.Topology.Framework.Engine;

namespace ValteMex.Orion.Topology.Framework.Features
{
	/// <summary>
	/// Hardware address as 12 uppercase hex digits; separators are dropped on creation, so
	/// "00:1a:2b:3c:4d:5e" becomes "001A2B3C4D5E".
	/// </summary>
	public sealed class MacAddress : IEquatable<MacAddress>, IGetHash
	{
		public static readonly MacAddress Empty = new MacAddress("000000000000");

		public static MacAddress TryCreate(string value)
		{
			if (value == null)
			{
				return null;
			}

			// Char.IsLetterOrDigit drops dots, dashes and colons alike, so "001a.2b3c.4d5e" and
			// "00-1A-2B-3C-4D-5E" both reduce to the same twelve digits.
			var stripedValue = new string(value.Where(it => Char.IsLetterOrDigit(it)).ToArray());

			return re.IsMatch(stripedValue) ? new MacAddress(stripedValue) : null;
		}

		readonly string Value;

		private MacAddress(string value)
		{
			Value = value.ToUpperInvariant();
		}

		static readonly Regex re = new Regex("^[0-9A-F]{12}$", RegexOptions.IgnoreCase);
		static readonly Dictionary<char, int> hexToValue = new Dictionary<char, int> { {'0', 0x0}, {'1', 0x1}, {'2', 0x2}, {'3', 0x3}, {'4', 0x4}, {'5', 0x5}, {'6', 0x6}, {'7', 0x7}, {'8', 0x8}, {'9', 0x9}, {'A', 0xA}, {'B', 0xB}, {'C', 0xC}, {'D', 0xD}, {'E', 0xE}, {'F', 0xF} };

		public bool IsEmpty()
		{
			return Value.All(it => it == '0');
		}

		public bool IsBroadcast()
		{
			return Value.All(it => it == 'F');
		}

		public bool IsMulticast()
		{
			// Value[1] is the low digit of the first byte; its bit 0x01 is the group bit.
			return (hexToValue[Value[1]] & 0x01) == 0x01;
		}

		/// <summary>
		/// Bit 0x02 of the first byte marks a locally administered address. For an address starting
		/// "02", hexToValue['2'] is 2, so the test is true.
		/// </summary>
		public bool IsLocal()
		{
			return (hexToValue[Value[1]] & 0x02) == 0x02;
		}

		public bool IsSpecial()
		{
			return IsBroadcast() || IsMulticast() || IsLocal() || IsEmpty();
		}

		public bool Equals(MacAddress other)
		{
			if (other == null)
			{
				return false;
			}

			return other.Value.Equals(Value, StringComparison.Ordinal);
		}

		public override bool Equals(object obj)
		{
			return Equals(obj as MacAddress);
		}

		public override int GetHashCode()
		{
			return Value.GetHashCode();
		}

		public int GetHash()
		{
			return GetHashCode();
		}

		public override string ToString()
		{
			return Value;
		}
	}
}
