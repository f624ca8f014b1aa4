namespace ValteMex.Orion.Core.Discovery.PolledEntities
{
    public class PolledIcmpNode : PolledEntityBase
    {
        protected override string PollerTypeIdentifier
        {
            // [^.]+ takes exactly one segment: "N.X.ICMP.y" matches, "N.ICMP.y" does not.
            get { return @"^N\.[^.]+\.ICMP\..*"; }
        }
    }
}
