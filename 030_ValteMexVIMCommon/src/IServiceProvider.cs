/*
 * Resolves a service by generic type, with no Type argument unlike System.IServiceProvider.
 */
namespace ValteMex.VIM.Common
{
    public interface IServiceProvider
    {
        T GetService<T>();
    }
}
