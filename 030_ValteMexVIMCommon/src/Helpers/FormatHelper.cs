using System;
using System.Globalization;
using ValteMex.VIM.Strings;

namespace ValteMex.VIM.Common.Helpers
{
	public static class FormatHelper
	{
		/// <summary>
		/// Values below 1 in magnitude are rounded to the first precision, 1 to
		/// adaptiveRoundDigits, that is non-zero. For example 0.0042 becomes 0.004 and prints
		/// "+0.004%".
		/// </summary>
		public static string AdaptiveRoundFormat(double value, bool useSign = true, string unit = "%", int roundDigits = 1, int adaptiveRoundDigits = 8, bool spaceBeforeUnit = false)
		{
			var format = "0";
			// Zero prints "0" with no sign.
			if (value != 0)
			{
				double result = 0;

				// If every precision still rounds to 0, as with 1e-10 at 8 digits, the result
				// prints "0".
				if (Math.Abs(value) < 1 && adaptiveRoundDigits > 0)
				{
					// Round to a number that consists of not only zeros to see the value
					for (int i = 1; i <= adaptiveRoundDigits; i++)
					{
						result = Math.Round(value, i);
						if (result != 0)
							break;
					}
				}
				else // Round the value to few digits
				{
					// For example 12.345 with roundDigits 1 gives 12.3, printed "+12.3%".
					result = Math.Round(value, roundDigits);
				}

				// Negative values take their minus sign from formatting; "+" is added only for
				// positive results.
				string formatTemplate = (useSign && (result > 0)) ? "+0." : "0.";
				format = result.ToString(formatTemplate + new string('#', adaptiveRoundDigits + roundDigits),
					CultureInfo.InvariantCulture);
			}

			return format + ((spaceBeforeUnit && unit.Length > 0) ? " " : string.Empty) + unit;
		}

		/// <summary>
		/// Returns the most appropriate trend type for a value change - in INCREASE or DECREASE or CONSTANT
		/// </summary>
		/// <typeparam name="T">Specific type to use</typeparam>
		/// <param name="before">The initial(previous) value</param>
		/// <param name="after">The upcoming(current) value</param>
		/// <returns>The trend type: INCREASE or DECREASE or CONSTANT</returns>
		public static string DetermineTrendType<T>(T before, T after) where T : IComparable
		{
			if (before.CompareTo(after) < 0)
			{
				return "INCREASE";
			}
			else if (before.CompareTo(after) > 0)
			{
				return "DECREASE";
			}
			return "CONSTANT";
		}

        public static string FormatMemoryValue(float megabytes, bool useSign = false)
        {
            float memorySize = megabytes;
            string unitString = Resources.RECDATA_VL0_16;

            // If a value is bigger that 1024 Mb - currently only Memory Size could be that big
            if (Math.Abs(megabytes) >= 1024)
            {
                memorySize = UnitConvertHelper.ConvertMegabytesToGigabytes(megabytes); // Convert to Gb
                unitString = Resources.RECDATA_JD0_11;
            }
			
			return AdaptiveRoundFormat(memorySize, useSign, unitString, 1, 8, true);
        }
	}
}
