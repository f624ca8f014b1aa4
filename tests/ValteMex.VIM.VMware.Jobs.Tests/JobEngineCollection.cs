/*
 * Lets the test classes in the "job engine" collection share one JobEngineService.
 */
using Xunit;

namespace ValteMex.VIM.VMware.Jobs.Tests
{
    [CollectionDefinition("job engine")]
    public class JobEngineCollection : ICollectionFixture<JobEngineService>
    {
    }
}
