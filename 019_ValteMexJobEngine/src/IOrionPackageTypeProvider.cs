/*
 * Supplies a PackageType through a single call.
 */
namespace ValteMex.JobEngine
{
    public interface IOrionPackageTypeProvider
    {
        PackageType GetPackageType();
    }
}
