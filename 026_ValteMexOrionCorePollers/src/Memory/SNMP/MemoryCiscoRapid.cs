/*
 * Reads a total scalar and a free scalar through PollTotalFree. It also overrides the two scaling
 * hooks so that raw values are multiplied by fixed powers of two.
 */
using System;

namespace ValteMex.Orion.Core.Pollers.Memory.SNMP
{
	public class MemoryCiscoRapid : SingleMemoryPollerBase
	{
		public const string PollerType = "N.Memory.SNMP.CiscoRapid";

        public MemoryCiscoRapid() : base(PollerType) { }

	    protected override Orion.Pollers.Framework.PollerResultBase DoPoll()
	    {
	        this.LogPoll();
	        return this.PollTotalFree("1.3.6.1.4.1.2272.1.1.46.0", "1.3.6.1.4.1.2272.1.1.48.0");
	    }

	    public override double RecomputeTotalMemory(double value)
	    {
	        // Multiplies by 2^20; for example, 256 becomes 268435456.
	        return value * Math.Pow(2d, 20d);
	    }
        public override double RecomputeFreeMemory(double value)
	    {
            // Multiplies by 2^10; for example, 1024 becomes 1048576.
            return value * Math.Pow(2d, 10d);
	    }
	}
}
