/*
 * Rebuilds the license store: clears the file and registry data, constructs a LicenseStoreDAL,
 * then sets file and registry permissions.
 */
using System;
using System.Security;

using ValteMex.Licensing.Framework.Store;


namespace ValteMex.Licensing.Analysis.RepairActions
{
    /// <summary>
    /// Removes store data from registry (if there is any) and creates
    /// a new store consisting of default values.
    /// </summary>
    class RecreateStoreRepairAction : RepairActionBase
    {
        public override string ActionName
        {
            get { return "Recreate license store"; }
        }

        internal override void Run()
        {
            // clear data
            ClearLicenseStoreRepairAction clear = new ClearLicenseStoreRepairAction();
            // Runs first so later steps start from an empty state; an exception here ends the
            // repair before any permissions are set.
            clear.Run();

            // create new store
            LicenseStoreDAL dal = new LicenseStoreDAL();

            // Only SecurityException and InvalidOperationException from setting file permissions
            // are logged and passed over; any other exception ends the repair.
            try
            {
            SetFilePrivilegesRepairAction setFilePrivileges = new SetFilePrivilegesRepairAction();
            setFilePrivileges.Run();
            }
            catch(SecurityException ex)
            {
                Log.ErrorFormat("Exception was thrown while attempting to set license store permissions: {0}", ex);
            }
            catch (InvalidOperationException ex)
            {
                string template =
                    "An InvalidOperationException was thrown while attempting to set file permissions. " +
                    "This is most likely due to the ACLs not being in canonical order. This can happen when "+
                    "a machine is cloned without running the sysprep utility. See ineer exception: {0}";
                Log.ErrorFormat(template, ex);
            }

            // try to set registry rights
            SetRegistryPrivilegesRepairAction setRegPrivileges = new SetRegistryPrivilegesRepairAction();
            // Runs even when the file permission step failed, and throws if the license subkey
            // does not exist.
            setRegPrivileges.Run();
            Print("License store repair finished");
        }
    }
}
