/*
 * Wraps a threshold type id; each static property builds a new instance with id 1, 2, 3 or 102,
 * and an implicit conversion turns any instance back into its int id.
 */
namespace ValteMex.VIM.Common.Enums
{
	public class ThresholdType
	{
		public static ThresholdType NetworkUtilization
		{
			get { return new ThresholdType(1); }
		}

		public static ThresholdType CPULoad
		{
			get { return new ThresholdType(2); }
		}

		public static ThresholdType PercentMemoryUsed
		{
			get { return new ThresholdType(3); }
		}

		public static ThresholdType SweetSpot
		{
			get { return new ThresholdType(102); }
		}

		public int ThresholdTypeID { get; private set; }

		public ThresholdType(int typeId)
		{
			this.ThresholdTypeID = typeId;
		}

		public static implicit operator int(ThresholdType tt)
		{
			return tt.ThresholdTypeID;
		}
	}
}
