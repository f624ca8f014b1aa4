/*
 * Names six outcomes an import step can report, from success to failure.
 */
namespace ValteMex.Orion.Core.DiscoveryPlugin 
{
    public enum ImportStatus
    {
        Success,
        AlreadyManaged,
        AlreadyManagedOnDifferentEngine,
        Updated,
        NotProcessed,
        Failed
    }
}
