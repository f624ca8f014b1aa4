/*
 * Serializable data holders for VMware results. A VMwareObject carries a class name, a value, its
 * property values and its performance counter values, and GetDebugDump renders all of them as an
 * indented text block. Counter values convert implicitly into MinMaxAvgValue or
 * PerfCounterInstance, which copies Min, Max and Avg, plus the instance name for
 * PerfCounterInstance.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ValteMex.VIM.Common;

namespace ValteMex.VIM.Common.VMWareAPI
{
    [Serializable]
    public class VMwareObject
    {
        public string ClassName { get; set; }
        public string Value { get; set; }
        public List<VMwarePropertyValue> Properties { get; set; }
        public List<VMwarePerformanceCounterValue> PerformanceCounterValues { get; set; }

        /// <summary>
        /// Each indent level adds two spaces, and nested property lines are dumped with indent + 1,
        /// so they sit one level deeper. Both lists are enumerated without a null check, so both
        /// must be set before calling.
        /// </summary>
        public string GetDebugDump(int indent)
        {
            var prefix = String.Empty.PadLeft(indent * 2, ' ');
            var sb = new StringBuilder();
            sb.AppendFormat("{0}<VMwareObject>\n", prefix);
            sb.AppendFormat("{2}  ClassName: {0}, Value: {1}\n", ClassName, Value, prefix);
            foreach (var propValue in Properties)
            {
                sb.AppendFormat("{1}  PropertyValue: {0}\n", propValue.GetDebugDump(indent + 1), prefix);
            }
            foreach (var value in PerformanceCounterValues)
            {
                // Counter entries are written through their ToString override.
                sb.AppendFormat("{1}  PerfValue: {0}\n", value, prefix);
            }
            sb.AppendFormat("{0}</VMwareObject>\n", prefix);

            return sb.ToString();
        }
    }

	[Serializable]
	public class VMwarePerformanceCounterValue
	{
		public string CounterName { get; set; }
		public string InstanceName { get; set; }
		public double Min { get; set; }
		public double Max { get; set; }
		public double Avg { get; set; }
		public double Value { get; set; }

		/// <summary>
		/// A null source converts to null instead of throwing. CounterName, InstanceName and Value
		/// are not carried over.
		/// </summary>
		public static implicit operator MinMaxAvgValue(VMwarePerformanceCounterValue value)
		{
			if (value == null) return null;

			return new MinMaxAvgValue
			{
				Min = value.Min,
				Max = value.Max,
				Avg = value.Avg
			};
		}

		/// <summary>
		/// Does the same Min/Max/Avg copy inside a new instance object that also carries
		/// InstanceName. CounterName and Value are dropped.
		/// </summary>
		public static implicit operator PerfCounterInstance(VMwarePerformanceCounterValue value)
		{
			if (value == null) return null;

			return new PerfCounterInstance
			{
				InstanceName = value.InstanceName,
				Value = new MinMaxAvgValue
				{
					Min = value.Min,
					Max = value.Max,
					Avg = value.Avg
				}
			};
		}

		public override string ToString()
		{
			return $"[VMwarePerformanceCounterValue] CounterName: {CounterName}, Min: {Min}, Avg: {Avg}, Max: {Max}, Value: {Value}";
		}
    }

    [Serializable]
    public class VMwarePerformanceCounterValueCollection: List<VMwarePerformanceCounterValue>
{
    }

    [Serializable]
    public class VMwarePropertyValue
    {
        public string Property { get; set; }
        public Object Value { get; set; }

        public string GetDebugDump(int indent)
        {
            // Uses the same two-spaces-per-level prefix as VMwareObject. string.Format prints a
            // null Value as nothing.
            var prefix = String.Empty.PadLeft(indent * 2, ' ');
            return string.Format("{0}  Property: {1}, Value: {2}", prefix, Property, Value);
        }
    }
}
