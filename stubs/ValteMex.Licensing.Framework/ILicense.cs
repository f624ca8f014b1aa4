// Stand-in for the licensing framework's stored licence contract (nothing implements it here: no licence exists).
using System;

namespace ValteMex.Licensing.Framework
{
    public interface ILicense
    {
        string ProductName { get; }
        string ProductVersion { get; }
        int LicenseVersion { get; }
        LicenseType LicenseType { get; }
        string ActivationKey { get; }
        DateTime MaintenanceExpiration { get; }
        byte[] NodeLockInformation { get; }
        IFeatureCollection Features { get; }
    }
}
