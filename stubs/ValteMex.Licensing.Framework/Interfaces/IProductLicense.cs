// Stand-in for the licensing framework's product licence contract (nothing implements it here: no licence exists).
namespace ValteMex.Licensing.Framework.Interfaces
{
    public interface IProductLicense
    {
        LicenseType LicenseType { get; }
    }
}
