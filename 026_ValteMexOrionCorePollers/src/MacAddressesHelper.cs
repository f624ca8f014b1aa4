using System;
using System.Linq;

namespace ValteMex.Orion.Core.Pollers
{
	public static class MacAddressesHelper
	{
		/// <summary>
		/// Reads a MAC address given as hex digits with or without separators ("00155D0A0B0C",
		/// "00:15:5D:0A:0B:0C", "00 15 5d 0a 0b 0c") and returns its twelve upper-case digits; empty
		/// or all-zero addresses and anything else give null.
		/// </summary>
		public static string TryParse(string value)
		{
			if (string.IsNullOrEmpty(value))
				return null;

			var digits = new string(value.Where(c => c != ':' && c != '-' && c != ' ' && c != '.').ToArray()).ToUpperInvariant();
			if (digits.StartsWith("0X"))
				digits = digits.Substring(2);

			if (digits.Length != 12 || !digits.All(Uri.IsHexDigit) || digits.All(c => c == '0'))
				return null;

			return digits;
		}
	}
}
