/*
 * Serializable pair of a counter instance name and its MinMaxAvgValue.
 */
using System;

namespace ValteMex.VIM.Common
{
    [Serializable]
    public class PerfCounterInstance
    {
        public string InstanceName { get; set; }
        public MinMaxAvgValue Value { get; set; }
    }
}
