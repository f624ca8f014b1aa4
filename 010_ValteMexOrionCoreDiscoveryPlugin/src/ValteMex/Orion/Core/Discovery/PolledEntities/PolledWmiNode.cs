namespace ValteMex.Orion.Core.Discovery.PolledEntities
{
    public class PolledWmiNode : PolledEntityBase
    {
        protected override string PollerTypeIdentifier
        {
            // Exactly one segment between "N." and ".WMI." is allowed.
            get { return @"^N\.[^.]+\.WMI\..*"; }
        }
    }
}
