/*
 * Logs the free space on the drive that holds the license store file.
 */
using System.IO;

namespace ValteMex.Licensing.Analysis.Tasks
{
    /// <summary>
    /// Retrieves information about drive where license store is placed.
    /// </summary>
    class DriveTask : TaskBase
    {
        public override string TaskName
        {
            get { return "Drive Task"; }
        }

        internal override void Run()
        {
            FileInfo fileInfo = new FileInfo(LicenseStoreTask.LicenseStoreFileName);
            // The drive comes from the root of the store path, so the store file itself need not
            // exist.
            DriveInfo drive = new DriveInfo(fileInfo.Directory.Root.ToString());
            Print("Drive free space (bytes)", drive.AvailableFreeSpace);
        }
    }
}
