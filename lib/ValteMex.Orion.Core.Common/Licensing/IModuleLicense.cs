/*
 * A module's licence state, refreshed by CheckLicense and read through the properties.
 */
namespace ValteMex.Orion.Core.Common
{
    public interface IModuleLicense
    {
        void CheckLicense();

        bool IsLicenseValid { get; }

        bool IsEvaluation { get; }

        int MaxElementCount { get; }
    }
}
