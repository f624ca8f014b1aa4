using System.Threading.Tasks;

using ValteMex.Orion.Core.SharedCredentials;

namespace ValteMex.Orion.Pollers.Framework
{
    /// <summary>
    /// Represents an interface for inventory using Task class
    /// </summary>
    public interface IInventoryAsync
    {
        /// <summary>
        /// Starts inventory (async)
        /// </summary>
        /// <param name="globalSettings">Global settings</param>
        /// <param name="nodeSettings">Settings specified by node instance</param>
        /// <param name="inventorySettings">Inventory settings</param>
        /// <param name="credentials">Credentials</param>
        Task<InventoryResultBase> DoInventory(
            GlobalSettingsBase globalSettings,
            SettingsBase nodeSettings,
            InventorySettingsBase inventorySettings,
            Credential credentials
            );

        /// <summary>
        /// If true is returned, inventory is cancelled.
        /// </summary>
        bool CancelPending
        {
            // Cancellation is cooperative. A running DoInventory task continues until the
            // implementation reads this flag and returns early, because the interface offers no
            // token or other way to stop it.
            get;
        }

        /// <summary>
        /// Sets the <see cref="CancelPending"/> to true.
        /// </summary>
        void Cancel();
    }
}
