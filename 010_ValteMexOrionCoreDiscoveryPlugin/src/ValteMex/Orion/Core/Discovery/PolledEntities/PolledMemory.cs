namespace ValteMex.Orion.Core.Discovery.PolledEntities
{
    public class PolledMemory : PolledEntityBase
    {
        protected override string PollerTypeIdentifier
        {
            // Needs the dot after Memory, so "N.MemoryX" does not match.
            get { return @"^N\.Memory\..*"; }
        }
    }
}
