using System;

namespace ValteMex.Net.SNMP
{
	public static class SNMPHelper
	{
		/// <summary>
		/// Compares two dotted OIDs arc by arc as numbers, so 1.3.6.1.10 sorts after 1.3.6.1.9.
		/// A prefix sorts first and null sorts before any OID.
		/// </summary>
		public static int CompareOIDs(string first, string second)
		{
			if (first == null)
				return second == null ? 0 : -1;
			if (second == null)
				return 1;

			string[] a = first.Split(new[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
			string[] b = second.Split(new[] { '.' }, StringSplitOptions.RemoveEmptyEntries);

			for (int i = 0; i < a.Length && i < b.Length; i++)
			{
				ulong x, y;
				int result = (ulong.TryParse(a[i], out x) && ulong.TryParse(b[i], out y))
					? x.CompareTo(y)
					: String.CompareOrdinal(a[i], b[i]);
				if (result != 0)
					return result < 0 ? -1 : 1;
			}
			return a.Length.CompareTo(b.Length);
		}
	}
}
