/*
 * Identifies each diagnostic check with a fixed number. Test runs report their value through Test,
 * and later runs look up earlier outcomes by it to decide whether their prerequisite succeeded.
 */
namespace ValteMex.Licensing.Analysis
{
    public enum DiagnosticTest
    {
        LicenseStoreFileExists = 0,
        LicenseStoreFileHasNonZeroSize = 1,
        OpenStoreFile = 2,
        ReadStoreFile = 3,
        ProtectedStoreChecksum = 4,
        UnprotectedStoreChecksum = 5,
        DecryptStore = 6,
        OpenRegistryKey = 7,
        ReadRegistryKey = 8,
        RegistryKeyNotEmpty = 9,
        ReadRegistryHashTestRun = 10,
        ValidateStoreFileFormat = 11,
        CompareHashes = 12,
        ValidateRegistryDataFormat = 13,
        ListLicenses = 14,
        ObtainMutex = 15,
        WriteRegistryKey = 16,
        WriteStoreFile = 17
    }
}
