/*
 * Initializes a component from this namespace's own IServiceProvider, not System.IServiceProvider.
 */
namespace ValteMex.VIM.Common
{
    public interface IServiceInitialization
    {
        void Initialize(IServiceProvider serviceProvider);
    }
}
