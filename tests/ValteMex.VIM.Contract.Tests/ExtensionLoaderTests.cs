/*
 * Runs the loader's singleton against the SAMPLE job extension found at test time. The loader
 * lists polled entity classes, executes poll extensions for a context and returns one result per
 * module not named in IgnoredModules.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ValteMex.VIM.Contract;
using Xunit;

namespace ValteMex.VIM.Contract.Tests
{
    public class ExtensionLoaderTests
    {
        [Fact]
        public void JobExtensionRunsInItsOwnDomain()
        {
            var context = new VmwarePollingJobContext { NodeID = 42, IgnoredModules = new List<string>() };

            List<VMwareClassDescription> entities = VmwarePollingExtensionLoader.Instance.GetPolledEntities(context);
            // Single requires exactly one extension result for node 42.
            VmwarePollingExtensionResult result = VmwarePollingExtensionLoader.Instance.ExecutePollExtensions(context).Single();

            Assert.Contains(entities, e => e.ClassName == "HostSystem" && e.Properties.Contains("summary.hardware.uuid"));
            Assert.Equal("SAMPLE", result.ModuleName);
            // The result bytes are UTF-8 text. The part before '|' carries a domain name, which
            // the test takes as proof of a separate application domain; the part after it is the
            // context's NodeID 42.
            Assert.Equal("domain-SampleJobExtension.SampleJobExtension|42", Encoding.UTF8.GetString(result.Result));
        }

        [Fact]
        public void AnAbstractProcessorBaseDoesNotKeepTheExtensionFromLoading()
        {
            Assert.Contains(ExtensionHelper.GetExtensionModules(), m => m.ModuleName == "SAMPLE");
        }

        [Fact]
        public void IgnoredModuleIsNotPolled()
        {
            var context = new VmwarePollingJobContext { NodeID = 42, IgnoredModules = new List<string> { "SAMPLE" } };

            // Ignoring SAMPLE leaves no module to run, so the result list is empty.
            Assert.Empty(VmwarePollingExtensionLoader.Instance.ExecutePollExtensions(context));
        }
    }
}
