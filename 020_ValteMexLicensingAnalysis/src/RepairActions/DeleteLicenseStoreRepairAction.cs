/*
 * Deletes the license store file at the path given by LicenseStoreTask.
 */
using System.IO;

using ValteMex.Licensing.Analysis.Tasks;


namespace ValteMex.Licensing.Analysis.RepairActions
{    
    /// <summary>
    /// Deletes license store file
    /// </summary>
    class DeleteLicenseStoreRepairAction : RepairActionBase
    {
        public override string ActionName
        {
            get { return "Delete license store"; }
        }

        internal override void Run()
        {
            string storeName = LicenseStoreTask.LicenseStoreFileName;
            // File.Delete does not throw when the file is absent, so this also succeeds where no
            // store exists.
            File.Delete(storeName);
            Print("License store deleted successfully");
        }
    }
}
