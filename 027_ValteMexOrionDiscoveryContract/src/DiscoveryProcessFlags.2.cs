/*
 * Holds switches for one discovery process; DisableScopeExtension has no storage of its own and
 * always mirrors IsOneShotDiscoveryJob.
 */
namespace ValteMex.Orion.Discovery.Contract
{
    public class DiscoveryProcessFlags
    {
        public bool SkipNodesWhenIcmpReturnedFromAnotherAddress { get; set; }
        public bool DisableScopeExtension => IsOneShotDiscoveryJob;
        public bool CancelationInProgress { get; set; }
        public bool DisableICMP { get; set; }
        public bool IsOneShotDiscoveryJob { get; set; }
    }
}
