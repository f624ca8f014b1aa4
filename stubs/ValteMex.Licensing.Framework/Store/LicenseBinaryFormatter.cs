// Stand-in for the licensing framework's licence formatter (holds nothing: no licence exists).
namespace ValteMex.Licensing.Framework.Store
{
    public class LicenseBinaryFormatter
    {
    }
}
