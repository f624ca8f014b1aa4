namespace ValteMex.Orion.Core.Discovery.PolledEntities
{
    public class PolledSnmpVolume : PolledEntityBase
    {
        protected override string PollerTypeIdentifier
        {
            // Volume pollers start with "V."; exactly one segment comes before ".SNMP.".
            get { return @"^V\.[^.]+\.SNMP\..*"; }
        }
    }
}
