/*
 * Declares one method that takes a sequence of community strings.
 */
using System.Collections.Generic;

namespace ValteMex.Orion.Core.DiscoveryPlugin.InternalInterfaces
{
    internal interface IAddWebCommunityStrings
    {
        void AddWebCommunityStrings(IEnumerable<string> strings);
    }
}
