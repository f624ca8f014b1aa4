/*
 * Recomputes the hash of the current license store file contents and writes it to the registry, so
 * the stored hash matches the file again.
 */
using System.IO;
using System.Security.Cryptography;

using ValteMex.Licensing.Framework;
using ValteMex.Licensing.Framework.Store;
using ValteMex.Licensing.Analysis.Tasks;

namespace ValteMex.Licensing.Analysis.RepairActions
{
    /// <summary>
    /// Recalculates the hash of the license store file and
    /// stores it in registry.
    /// </summary>
    internal class FixRegistryHashRepairAction : RepairActionBase
    {
        public override string ActionName
        {
            get { return "Fix registry data"; }
        }

        internal override void Run()
        {
            string fileName = LicenseStoreTask.LicenseStoreFileName;
            // Reads the whole file; a missing store file throws here and nothing is written to the
            // registry.
            byte[] data = File.ReadAllBytes(fileName);
            byte[] hashData = LicenseStoreDAL.CalculateHash(data);
            RegistryUtil.StoreHash(hashData);

            Print("Registry data fixed successfully");
        }
    }
}
