namespace ValteMex.Orion.Core.Discovery.PolledEntities
{
    public class PolledWmiVolume : PolledEntityBase
    {
        protected override string PollerTypeIdentifier
        {
            // Volume pollers start with "V."; exactly one segment comes before ".WMI.".
            get { return @"^V\.[^.]+\.WMI\..*"; }
        }
    }
}
