/*
 * A generic service lookup by type; it shares its name with System.IServiceProvider.
 */
namespace ValteMex.Orion.Common
{
    public interface IServiceProvider
    {
        T GetService<T>();
    }
}
