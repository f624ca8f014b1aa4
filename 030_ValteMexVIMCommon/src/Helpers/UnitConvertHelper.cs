namespace ValteMex.VIM.Common.Helpers
{
	/// <summary>
	/// Helper contains methods to convert memory metric's units.
	/// </summary>
	/// <remarks>
	/// Conversions between 1000-based (SI) and 1024-based units prone to errors of 24 bytes per kilobyte to 72 bytes per gigabyte,
	/// or 2.4% and 7.2%, accordingly.
	/// </remarks>
	public class UnitConvertHelper
	{
		private const long KCoefficient = 1024;
		private const long MCoefficient = KCoefficient * KCoefficient;
		private const long GCoefficient = KCoefficient * KCoefficient * KCoefficient;

		public static long ConvertBytesToKilobytes(long bytes)
		{
			// Long division truncates toward zero: 1023 bytes gives 0 KB.
			return bytes / KCoefficient;
		}

		public static long ConvertKilobytesToBytes(long kilobytes)
		{
			// Multiplication overflow is not checked here. ConvertGigabytesToBytes overflows above
			// 8,589,934,591 GB.
			return kilobytes * KCoefficient;
		}

		/// <summary>
		/// Converts bytes to megabytes.
		/// </summary>
		public static long ConvertBytesToMegabytes(long bytes)
		{
			return bytes / MCoefficient;
		}

		/// <summary>
		/// Converts megabytes to gigabytes.
		/// </summary>
		public static long ConvertMegabytesToGigabytes(long megabytes)
		{
			return megabytes / KCoefficient;
		}

		/// <summary>
		/// Converts megabytes to bytes.
		/// </summary>
		public static long ConvertMegabytesToBytes(long megabytes)
		{
			return megabytes * MCoefficient;
		}

		/// <summary>
		/// Converts bytes to gigabytes.
		/// </summary>
		public static long ConvertBytesToGigabytes(long bytes)
		{
			return bytes / GCoefficient;
		}

		/// <summary>
		/// Converts gigabytes to bytes.
		/// </summary>
		public static long ConvertGigabytesToBytes(long gigabytes)
		{
			return gigabytes * GCoefficient;
		}

		#region same for floats
		/// <summary>
		/// Float overloads keep fractions, but floats are exact only up to 16,777,216. An int
		/// argument binds to the long overloads and truncates.
		/// </summary>
		public static float ConvertBytesToKilobytes(float bytes)
		{
			return bytes / KCoefficient;
		}

		public static float ConvertKilobytesToBytes(float kilobytes)
		{
			return kilobytes * KCoefficient;
		}

		public static float ConvertBytesToMegabytes(float bytes)
		{
			return bytes / MCoefficient;
		}

		public static float ConvertMegabytesToGigabytes(float megabytes)
		{
			return megabytes / KCoefficient;
		}

		public static float ConvertMegabytesToBytes(float megabytes)
		{
			return megabytes * MCoefficient;
		}

		public static float ConvertBytesToGigabytes(float bytes)
		{
			return bytes / GCoefficient;
		}

		public static float ConvertGigabytesToBytes(float gigabytes)
		{
			return gigabytes * GCoefficient;
		}
		#endregion
	}
}
