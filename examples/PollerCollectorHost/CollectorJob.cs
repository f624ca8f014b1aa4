using ValteMex.Orion.Core.SharedCredentials;
using ValteMex.Orion.Pollers.Framework;

namespace PollerCollectorHost
{
    /// <summary>
    /// One job as the collector holds it: the poller configuration (assignment and poller settings)
    /// and the node's settings and credential, or an inventory to run on the node.
    /// </summary>
    public class CollectorJob
    {
        public PollerConfiguration Configuration { get; set; }

        public IInventory Inventory { get; set; }

        public InventorySettingsBase InventorySettings { get; set; }

        public GlobalSettingsBase GlobalSettings { get; set; }

        public SettingsBase NodeSettings { get; set; }

        public Credential Credential { get; set; }
    }
}
