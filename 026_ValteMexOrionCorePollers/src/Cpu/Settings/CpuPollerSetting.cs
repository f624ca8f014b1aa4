/*
 * Carries the CPU poller's statistics interval as a whole number of minutes. It serializes only
 * that number and derives a TimeSpan from it on each read.
 */
using System;
using ValteMex.Orion.Pollers.Framework;

namespace ValteMex.Orion.Core.Pollers.Cpu.Settings
{
	[Serializable]
	[System.Runtime.Serialization.DataContract(Name = "CpuPollerSettings", Namespace = "http://schemas.valtemex.com/2008/Orion")]
	public class CpuPollerSetting : PollerSettingsBase
	{
		/// <summary>
		/// Ten minutes is used when the parameterless constructor runs, which chains to the int
		/// overload.
		/// </summary>
		public const int DefaultStatCollection = 10;

		public CpuPollerSetting() : this(DefaultStatCollection) { }
		
		public CpuPollerSetting(int statCollection)
		{
			StatCollection = statCollection;
		}

		[System.Runtime.Serialization.DataMember]
		public int StatCollection { get; set; }

        /// <summary>
        /// Converts minutes to a TimeSpan on each read; for example 10 gives 00:10:00. Zero gives
        /// TimeSpan.Zero, and a negative number gives a negative span, because nothing here checks
        /// the range.
        /// </summary>
        public TimeSpan StatCollectionSpan
        {
            get
            {
                return TimeSpan.FromMinutes(StatCollection);
            }
        }

		public override string ToString()
		{
			// The text prints the derived span, for example "StatCollectionSpan:00:10:00", not the
			// raw minute count.
			return string.Format("StatCollectionSpan:{0}", StatCollectionSpan);
		}
	}
}
