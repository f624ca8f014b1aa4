/*
 * Stores one integer load per CPU, keyed by CPU index, in a serializable dictionary. It also
 * offers a read-only list view of the loads and a multi-line text dump with one line per core.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace ValteMex.Orion.Core.Pollers.Cpu
{
	[Serializable]
	[System.Runtime.Serialization.DataContract(Name = "MultiCoreCpuLoadResult", Namespace = "http://schemas.valtemex.com/2008/Orion")]
	public class MultiCoreCpuLoadResult : CpuPollerResultBase
	{
		[System.Runtime.Serialization.DataMember]
        public Dictionary<Int32, Int32> CpuLoadPerIndex { get; set; }

        /// <summary>
        /// Not a data member, so it is never serialized. Each read builds a new list from the
        /// dictionary values in dictionary enumeration order, so adding to the returned list does
        /// not change the result. A null dictionary yields an empty list.
        /// </summary>
        public List<Int32> CpuLoad
        {
            get
            {
                if (CpuLoadPerIndex == null)
                {
                    return new List<int>();
                }
                return CpuLoadPerIndex.Values.ToList();
            }
        }


		public MultiCoreCpuLoadResult() : base()
		{
			CpuLoadPerIndex = new Dictionary<Int32, Int32>();
		}
		public override string ToString()
		{
			string coreStringInfo = base.ToString();
			// The value 13 is only an initial capacity guess per core. Each entry becomes a line
			// such as "cpuload.0:42%\r\n" for key 0 and load 42, and all lines are placed after
			// the base text and a line break.
			StringBuilder coresStats = new StringBuilder(13 * CpuLoadPerIndex.Count);
			foreach (var index in CpuLoadPerIndex)
			{
				coresStats.AppendFormat("cpuload.{0}:{1}%\r\n", index.Key, index.Value);
			}

			return string.Format("{0}\r\n{1}", coreStringInfo, coresStats.ToString());
		}
	}
}
