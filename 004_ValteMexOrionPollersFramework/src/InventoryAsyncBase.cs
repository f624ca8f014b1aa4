using System.Threading.Tasks;

using ValteMex.Logging;
using ValteMex.Orion.Core.SharedCredentials;

namespace ValteMex.Orion.Pollers.Framework
{
    /// <summary>
    /// Represents base class for common plugins stuff AsyncTask version
    /// </summary>
    public abstract class InventoryAsyncBase : IInventoryAsync
    {
        /// <summary>
        /// Static, so every derived inventory type writes through this one logger.
        /// </summary>
        protected static readonly Log log = new Log();

        /// <summary>
        /// Derived classes must check the CancelPending value frequently while
        /// performing inventory and return the result immediately (according to the list
        /// of inventory types it possess).
        /// </summary>
        private volatile bool cancelPending;

        /// <summary>
        /// Creates the instance of <see cref="InventoryResultBase"/> needed for <see cref="IInventoryAsync.DoInventory"/> return.
        /// </summary>
        /// <returns>An object the object of type based on derived classes.</returns>
        protected abstract InventoryResultBase CreateResultInstance();

        /// <summary>
        /// Starts the inventory.
        /// </summary>
        /// <param name="globalSettings">Global settings</param>
        /// <param name="nodeSettings">Settings specified by node instance</param>
        /// <param name="inventorySettings">Inventory settings</param>
        /// <param name="credentials">Credentials</param>
        public abstract Task<InventoryResultBase> DoInventory(
            GlobalSettingsBase globalSettings,
            SettingsBase nodeSettings,
            InventorySettingsBase inventorySettings,
            Credential credentials
            );

        /// <summary>
        /// If true is returned, inventory is cancelled.
        /// </summary>
        public bool CancelPending
        {
            // The field is volatile, so a Cancel call from another thread is seen by the inventory
            // loop without a lock.
            get { return cancelPending; }
            // Only Cancel writes this, and nothing here resets it, so an instance stays cancelled
            // for every later DoInventory call.
            private set { cancelPending = value; }
        }

        /// <summary>
        /// Sets the <see cref="CancelPending"/> to true.
        /// </summary>
        public virtual void Cancel()
        {
            // Overrides must call base.Cancel(); otherwise CancelPending never becomes true.
            CancelPending = true;
        }
    }
}
