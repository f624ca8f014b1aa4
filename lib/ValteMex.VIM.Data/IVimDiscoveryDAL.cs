/*
 * Declares reading and deleting the plugin nodes of one discovery profile and platform, and saving
 * a batch of such nodes.
 */
using System.Collections.Generic;
using ValteMex.VIM.Common;

namespace ValteMex.VIM.Data
{
    public interface IVimDiscoveryDAL
    {
        IEnumerable<VimDiscoveryPluginNode> GetVimDiscoveryPluginNodes(int profileId, VirtualizationPlatform platform);

        void DeleteVimDiscoveryPluginNodes(int profileId, VirtualizationPlatform platform);

        void SaveVimDiscoveryPluginNodes(IEnumerable<VimDiscoveryPluginNode> nodes);
    }
}
