/*
 * Packs two 32-bit integers into one 64-bit value, with the first in the high half, and splits
 * such a value back.
 */
using System;

namespace ValteMex.Orion.Topology.Framework.Common
{
	public static class ArithmeticHelper
	{
		public static long CreateInt64(int first, int second)
		{
			// Casting second to uint stops sign extension, so (1, -1) gives 0x1FFFFFFFF.
			return (long)first << 32 | (uint)second;
		}

		public static int ExtractHighInt32(long source)
		{
			return (int)(uint)((UInt64)source >> 32);
		}

		public static int ExtractLowerInt32(long source)
		{
			return (int)(uint)((UInt64)source & 0xffffffffuL);
		}
	}
}
