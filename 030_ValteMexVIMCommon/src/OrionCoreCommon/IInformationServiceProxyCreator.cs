/*
 * Factory for information service connections that hides how each one is built.
 */
using ValteMex.InformationService.InformationServiceClient;

namespace ValteMex.Orion.Core.Common.InformationService
{
    public interface IInformationServiceProxyCreator
    {
        InformationServiceConnection Create();
    }
}
