// Stand-in for the licensing framework's licence validator (holds nothing: no licence exists).
namespace ValteMex.Licensing.Framework.Store
{
    public class LicenseValidator
    {
    }
}
