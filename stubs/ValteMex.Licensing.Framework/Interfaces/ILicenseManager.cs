// Stand-in for the licensing framework's licence manager contract.
namespace ValteMex.Licensing.Framework.Interfaces
{
    public interface ILicenseManager
    {
        IProductLicense[] GetActiveLicenses(bool refresh);
    }
}
