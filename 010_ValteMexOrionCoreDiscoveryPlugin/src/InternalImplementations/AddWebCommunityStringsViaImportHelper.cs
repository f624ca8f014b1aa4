/*
 * Adapts the static ImportHelper.AddWebCommunityStrings call to the IAddWebCommunityStrings
 * interface, passing the strings straight through.
 */
using System.Collections.Generic;
using ValteMex.Orion.Core.BusinessLayer;
using ValteMex.Orion.Core.DiscoveryPlugin.InternalInterfaces;

namespace ValteMex.Orion.Core.DiscoveryPlugin.InternalImplementations
{
    internal class AddWebCommunityStringsViaImportHelper : IAddWebCommunityStrings
    {
        public void AddWebCommunityStrings(IEnumerable<string> strings)
        {
            ImportHelper.AddWebCommunityStrings(strings);
        }
    }
}
