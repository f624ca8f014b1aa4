/*
 * Exposes one shared creator, built once when the class is first used, whose Create opens a new
 * system connection on every call; each caller owns and disposes the connection it gets.
 */
using ValteMex.InformationService.InformationServiceClient;

namespace ValteMex.Orion.Core.Common.InformationService
{
    public static class SwisConnectionProxyPool
    {
        private static readonly IInformationServiceProxyCreator creator = new SystemConnectionCreator();

        public static IInformationServiceProxyCreator GetCreator()
        {
            return creator;
        }

        private class SystemConnectionCreator : IInformationServiceProxyCreator
        {
            public InformationServiceConnection Create()
            {
                return InformationServiceConnectionProvider.CreateSystemConnectionV3();
            }
        }
    }
}
