/*
 * Matches poller types starting with "N.Cpu.", in any case.
 */
namespace ValteMex.Orion.Core.Discovery.PolledEntities
{
    public class PolledCpu : PolledEntityBase
    {
        protected override string PollerTypeIdentifier
        {
            get { return @"^N\.Cpu\..*"; }
        }
    }
}
