/*
 * Represents a spanning-tree bridge id as 16 uppercase hex digits. Create drops every character
 * that is not a letter or digit, then accepts the rest only if exactly 16 hex digits remain;
 * otherwise it returns null. For example, "80-00-00-1A-2B-3C-4D-5E" becomes "8000001A2B3C4D5E".
 * The first four digits are treated as a prefix and the last twelve as a MAC address: GetMac,
 * IsEmpty and IsBroadcast read from index 4, while IsMulticast and IsLocal test bits of the digit
 * at index 5. Equality is an ordinal comparison of the normalized string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.Text.RegularExpressions;
using ValteMex.Orion.Topology.Framework.Engine;

namespace ValteMex.Orion.Topology.Framework.Features
{
	public sealed class StpBridgeID : IEquatable<StpBridgeID>, IGetHash
	{
		private static string RemoveInvalidCharacters(string value)
		{
			return new string (value.Where(it => Char.IsLetterOrDigit(it)).ToArray());
		}

		public static StpBridgeID Create(string value)
		{
			if (value == null)
				return null;
			
			var stripedValue = RemoveInvalidCharacters(value);

			// IgnoreCase lets lowercase input pass, and the constructor then uppercases it, so
			// "8000001a2b3c4d5e" and "8000001A2B3C4D5E" are equal.
			return re.IsMatch(stripedValue) ? new StpBridgeID(stripedValue) : null;
		}

		readonly string Value;

		[DebuggerStepThrough]
		private StpBridgeID(string value)
		{
			Value = value.ToUpperInvariant();
		}

		// See http://en.wikipedia.org/wiki/MAC_address
		// http://standards.ieee.org/develop/regauth/tut/macgrps.pdf

		public bool IsEmpty()
		{
			// Twelve zero digits after the prefix count as empty whatever the prefix holds; for
			// example, 8000000000000000 is empty.
			return Value.Skip(4).All(it => it == '0');
		}

		public bool IsBroadcast()
		{
			return Value.Skip(4).All(it => it == 'F');
		}

		public bool IsMulticast()
		{
			// The digit at index 5 is the low nibble of the MAC's first byte, and bit 0x01 there
			// is the group bit. For 8000011A2B3C4D5E, digit '1' gives 1 & 1 = 1, so the id is
			// multicast.
			return (hexToValue[Value[5]] & 0x01) == 0x01;
		}

		static readonly Regex re = new Regex("^[0-9A-F]{16}$", RegexOptions.IgnoreCase);
		static readonly Dictionary<char, int> hexToValue = new Dictionary<char, int> { {'0', 0x0}, {'1', 0x1}, {'2', 0x2}, {'3', 0x3}, {'4', 0x4}, {'5', 0x5}, {'6', 0x6}, {'7', 0x7}, {'8', 0x8}, {'9', 0x9}, {'A', 0xA}, {'B', 0xB}, {'C', 0xC}, {'D', 0xD}, {'E', 0xE}, {'F', 0xF} };									

		public bool IsLocal()
		{
			// Bit 0x02 of the same digit is the locally administered bit; for example, a digit of
			// '2', '3', 'A' or 'E' sets it.
			return (hexToValue[Value[5]] & 0x02) == 0x02;
		}

		public bool IsSpecial()
		{
			return IsBroadcast() || IsMulticast() || IsLocal() || IsEmpty();
		}

		/// <summary>
		/// Keeps the first 14 digits (7 bytes) and zeroes the last byte, so ids that differ only in
		/// that byte become equal.
		/// </summary>
		public StpBridgeID CreateFrom7Bytes()
		{
			return new StpBridgeID(Value.Substring(0, 14) + "00");
		}

		public MacAddress GetMac()
		{
			return MacAddress.TryCreate(Value.Substring(4));
		}


		/// <summary>
		/// Compares the first prefixLength characters of both values, which always hold 16
		/// characters each.
		/// </summary>
		bool EqualsPrefix(StpBridgeID other, int prefixLength)
		{
			var my = Value.Take(prefixLength);
			var you = other.Value.Take(prefixLength);

			return my.SequenceEqual(you);
		}

		/// <summary>
		/// 14 hex digits make 7 bytes, so ids that differ only in their final byte match here.
		/// </summary>
		public bool Equals7Bytes(StpBridgeID other)
		{
			return EqualsPrefix(other, 14);
		}

		#region equality members

		public bool Equals(StpBridgeID other)
		{
			if (other == null)
				return false;

			return other.Value.Equals(Value, StringComparison.Ordinal);
		}

		public override bool Equals(object obj)
		{
			return Equals(obj as StpBridgeID);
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

		#endregion
	}
}
