/*
 * Removes the license store file and then the registry data by running the two delete actions in
 * sequence.
 */
using ValteMex.Licensing.Framework;
using ValteMex.Licensing.Analysis.Tasks;

namespace ValteMex.Licensing.Analysis.RepairActions
{
    /// <summary>
    /// Clears all license store data
    /// </summary>
    class ClearLicenseStoreRepairAction : RepairActionBase
    {
        public override string ActionName
        {
            get { return "Removing License Store"; }
        }

        /// <summary>
        /// Calls Run directly, not PerformRepair, so an exception from either step reaches the
        /// caller unwrapped, and a failed file delete skips the registry step.
        /// </summary>
        internal override void Run()
        {
            Print("Removing license store data");
            DeleteLicenseStoreRepairAction deleteStoreAction = new DeleteLicenseStoreRepairAction();
            deleteStoreAction.Run();
            DeleteRegistryRepairAction deleteRegistryAction = new DeleteRegistryRepairAction();
            deleteRegistryAction.Run();
            Print("All License store data removed successfully");
        }
    }
}
