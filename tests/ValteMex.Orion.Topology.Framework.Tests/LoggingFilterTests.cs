/*
 * Builds a node log filter from XML through a LogFilterManager that knows only the LogNodeFilters
 * factory, and applies it to three fresh nodes. A second filter names an unregistered factory and
 * yields a predicate that rejects even the node the first filter accepts.
 */
using System.Xml.Linq;
using ValteMex.Orion.Topology.Framework.Engine;
using ValteMex.Orion.Topology.Framework.Features;
using ValteMex.Orion.Topology.Framework.Logging;
using Xunit;

namespace ValteMex.Orion.Topology.Framework.Tests
{
    public class LoggingFilterTests
    {
        [Fact]
        public void NodeFilterIsBuiltFromXmlAndUnknownFactoriesRejectEverything()
        {
            var manager = new LogFilterManager(new ILogFilterFactory[] { new LogNodeFiltersFactory() });
            // The filter reads as: the node has feature 2 and is not node 1.
            var xml = XElement.Parse(
                "<Node><and>" +
                "<filter factory='LogNodeFilters' filter='NodeWithFeature' parameters='2' />" +
                "<not><filter factory='LogNodeFilters' filter='NodeWithId' parameters='1' /></not>" +
                "</and></Node>");
            var filter = LogFilterBuilderFromXml.CreateForNode(manager, xml);
            var factory = NodeFactory.Create();
            var first = factory.Create();
            var second = factory.Create();
            var third = factory.Create();
            first.SetFeature(Sysname.TryCreate("a"));
            second.SetFeature(Sysname.TryCreate("b"));

            // first has a Sysname but is id 1, so the not branch fails it. second passes both
            // conditions. third has no Sysname feature at all.
            Assert.False(filter(first));
            Assert.True(filter(second));
            Assert.False(filter(third));

            // Factory 'Other' is not registered with the manager, so the built predicate answers
            // false, even for second.
            var unknown = LogFilterBuilderFromXml.CreateForNode(manager, XElement.Parse("<Node><filter factory='Other' filter='AllNodes' parameters='' /></Node>"));
            Assert.False(unknown(second));
        }
    }
}
