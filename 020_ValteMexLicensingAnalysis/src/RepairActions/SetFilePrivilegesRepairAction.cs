/*
 * Applies the store file permissions through LicenseStoreDAL, first warning when the current user
 * is not an administrator.
 */
using System.Security;
using System.Security.AccessControl;

using ValteMex.Licensing.Framework;
using ValteMex.Licensing.Framework.Store;
using ValteMex.Licensing.Analysis.Tasks;

namespace ValteMex.Licensing.Analysis.RepairActions
{
    /// <summary>
    /// Sets privileges of the license store file
    /// </summary>
    internal class SetFilePrivilegesRepairAction : RepairActionBase
    {
        public override string ActionName
        {
            get { return "Set file privileges"; }
        }

        internal override void Run()
        {
            // find store
            string fileName = LicenseStoreTask.LicenseStoreFileName;

            // find out if current user has admin rights

            bool isAdmin = Utility.IsAnAdministrator();
            // The admin check only produces a warning; the change is attempted anyway and may
            // throw.
            if (!isAdmin)
            {
                Print("Attempt to set file permissons might fail - user is not member of Administrators group");
            }

            // Exceptions propagate from here; RecreateStoreRepairAction catches only
            // SecurityException and InvalidOperationException.
            LicenseStoreDAL.SetStoreFilePrivileges(fileName);            
            Print("File permissions set successfully");
        }
    }
}
