/*
 * Declares the xUnit test collection "snmpd", whose member classes share a single SnmpdFixture
 * instance.
 */
using ValteMex.TestSupport;
using Xunit;

namespace ValteMex.Orion.Pollers.Tests
{
    [CollectionDefinition("snmpd")]
    public class SnmpdCollection : ICollectionFixture<SnmpdFixture>
    {
    }
}
