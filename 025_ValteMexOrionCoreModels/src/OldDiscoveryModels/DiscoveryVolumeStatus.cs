/*
 * Whether a discovered volume is imported; zero means Imported.
 */
namespace ValteMex.Orion.Core.Models.OldDiscoveryModels
{
    public enum DiscoveryVolumeStatus
    {
        Imported, 
        NotImported,
    }
}
