namespace ValteMex.Orion.Core.Pollers.Memory.SNMP
{
	/// <summary>
	/// Polls the row ending in 20 first and falls back to the row ending in 21.
	/// </summary>
	public class MemoryCiscoCadant : SingleMemoryPollerBase
	{
		public const string PollerType = "N.Memory.SNMP.CiscoCadant";

		public MemoryCiscoCadant() : base(PollerType) { }

	    protected override Orion.Pollers.Framework.PollerResultBase DoPoll()
		{
			this.LogPoll();

            // FB49940: given community with SNMP v. 1 fails in the second attempt without the following code
            if (this.Settings.ProtocolVersion == Core.Models.Credentials.SNMPVersion.SNMP1)
            {
                // clone the settings and change SNMP version to v. 2 as the second attempt would 
                // use the same settings but not recognized the v. 2 OIDs to poll
                this.Settings = (Orion.Pollers.Framework.SNMP.SnmpSettings)this.Settings.Clone();
                // The settings are cloned before the version changes, so the shared settings
                // object keeps SNMP v1.
                this.Settings.ProtocolVersion = Core.Models.Credentials.SNMPVersion.SNMP2c;
            }

            try
            {
                return PollTotalFree("1.3.6.1.4.1.4998.1.1.5.3.2.1.1.2.20",
                                "1.3.6.1.4.1.4998.1.1.5.3.2.1.1.3.20");
            }
            catch (Orion.Pollers.Framework.SNMP.SnmpResponseException ex)
            {
                // Error 31040 is rethrown; any other response error moves on to the second row
                // pair.
                if (ex.ErrorNumber == 31040)
                    throw;
            }

            return PollTotalFree("1.3.6.1.4.1.4998.1.1.5.3.2.1.1.2.21",
                                 "1.3.6.1.4.1.4998.1.1.5.3.2.1.1.3.21");
		}
	}
}
