/*
 * Converts 16-, 32- and 64-bit unsigned integers between host order and big-endian network order.
 * Both directions call the same byte reversal, since reversing bytes is its own inverse. On a
 * big-endian host the value is returned unchanged.
 */
using System;

namespace ValteMex.Common.Utility
{
	public static class EndianHelper
	{
		#region host <=> network public methods

		public static uint HostToNetworkOrder(uint source)
		{
			return SwapBytes(source);
		}

		public static ushort HostToNetworkOrder(ushort source)
		{
			return SwapBytes(source);
		}

		public static ulong HostToNetworkOrder(ulong source)
		{
			return SwapBytes(source);
		}

		public static uint NetworkToHostOrder(uint source)
		{
			return SwapBytes(source);
		}

		public static ushort NetworkToHostOrder(ushort source)
		{
			return SwapBytes(source);
		}

		public static ulong NetworkToHostOrder(ulong source)
		{
			return SwapBytes(source);
		}

		#endregion host <=> network public methods

		#region private methods

		private static ulong SwapBytes(ulong source)
		{
			if (BitConverter.IsLittleEndian)
			{
				// Each shift-and-mask pair moves one byte to its mirrored position, e.g.
				// 0x0102030405060708 becomes 0x0807060504030201.
				source = (source << 8 & 0xFF00000000UL) | (source >> 8 & 0xFF000000UL) | (source << 0x18 & 0xFF0000000000UL) | (source >> 0x18 & 0xFF0000UL) | (source << 0x28 & 0xFF000000000000UL) | (source >> 0x28 & 0xFF00UL) | (source << 0x38 & 0xFF00000000000000UL) | (source >> 0x38 & 0xFFUL);
			}
			return source;
		}

		private static uint SwapBytes(uint source)
		{
			if (BitConverter.IsLittleEndian)
			{
				// The unmasked shifts by 24 already drop the other bytes, e.g. 0x11223344 becomes
				// 0x44332211.
				source = source >> 0x18 | (source << 8 & 0xFF0000) | (source >> 8 & 0xFF00) | source << 0x18;
			}
			return source;
		}

		private static ushort SwapBytes(ushort source)
		{
			if (BitConverter.IsLittleEndian)
			{
				// The shift promotes to int, and the cast drops bits moved above 16, e.g. 0x1234
				// becomes 0x3412.
				source = (ushort)(source >> 8 | source << 8);
			}
			return source;
		}

		#endregion private methods
	}
}
