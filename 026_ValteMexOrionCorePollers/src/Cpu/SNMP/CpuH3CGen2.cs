namespace ValteMex.Orion.Core.Pollers.Cpu.SNMP
{
	public class CpuH3CGen2 : CpuH3CPollerBase
	{
		public const string PollerType = "N.Cpu.SNMP.H3CGen2";

		/// <summary>
		/// HH3C-ENTITY-EXT-MIB hh3cEntityExtCpuUsage, one row per entity.
		/// </summary>
		public CpuH3CGen2()
			: base("1.3.6.1.4.1.25506.2.6.1.1.1.1.6", PollerType)
		{ }
	}
}
