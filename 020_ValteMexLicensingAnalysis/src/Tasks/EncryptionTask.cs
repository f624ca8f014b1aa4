/*
 * Reports the symmetric algorithm recorded in the registry for the license store; when none is
 * recorded, it reports the one LicenseStoreDAL would choose for a new store.
 */
using ValteMex.Licensing.Framework;
using ValteMex.Licensing.Framework.Store;

namespace ValteMex.Licensing.Analysis.Tasks
{
    /// <summary>
    /// Logs the default symmetric encryption algorithm of the license store.
    /// </summary>
    internal class EncryptionTask : TaskBase
    {
        public override string TaskName
        {
            get { return "Encryption Task"; }
        }

        internal override void Run()
        {
            string algorithm = RegistryUtil.GetDefaultSymmetricAlgorithm();
            // Null and empty both count as missing or invalid and lead to the fallback query,
            // whose answer is only logged here.
            if (string.IsNullOrEmpty(algorithm))
            {
                Print("Registry record for default algorithm not found or invalid");
                Print("Checking what algorithm would be selected for new store...");
                string newAlg = LicenseStoreDAL.ChooseDefaultSymmetricAlgorithm();
                PrintFormat("Chosen algorithm: {0}", newAlg);
            }
            else
            {
                PrintFormat("Registry value for default algorithm: {0}", algorithm);                
            }
        }
    }
}
