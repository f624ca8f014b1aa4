namespace ValteMex.Orion.Core.Pollers.Cpu.SNMP
{
	public class CpuH3CGen1 : CpuH3CPollerBase
	{
		public const string PollerType = "N.Cpu.SNMP.H3CGen1";

		/// <summary>
		/// H3C-ENTITY-EXT-MIB h3cEntityExtCpuUsage, one row per entity.
		/// </summary>
		public CpuH3CGen1()
			: base("1.3.6.1.4.1.2011.10.2.6.1.1.1.1.6", PollerType)
		{ }
	}
}
