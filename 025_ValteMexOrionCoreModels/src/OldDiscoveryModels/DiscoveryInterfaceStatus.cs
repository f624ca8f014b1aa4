/*
 * Whether a discovered interface is imported; zero is Imported.
 */
namespace ValteMex.Orion.Core.Models.OldDiscoveryModels
{
    public enum DiscoveryInterfaceStatus
    {
        Imported, NotImported
    }
}
