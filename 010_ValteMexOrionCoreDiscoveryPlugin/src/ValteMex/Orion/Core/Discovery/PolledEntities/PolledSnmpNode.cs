namespace ValteMex.Orion.Core.Discovery.PolledEntities
{
    public class PolledSnmpNode : PolledEntityBase
    {
        protected override string PollerTypeIdentifier
        {
            // Exactly one segment between "N." and ".SNMP." is allowed.
            get { return @"^N\.[^.]+\.SNMP\..*"; }
        }
    }
}
