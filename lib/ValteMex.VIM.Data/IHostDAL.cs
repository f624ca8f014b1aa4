/*
 * Declares host lookup by node, insert-or-update, and deletion by id and platform.
 */
using ValteMex.VIM.Common;
using ValteMex.VIM.Common.Models;

namespace ValteMex.VIM.Data
{
    public interface IHostDAL
    {
        Host GetHostByNode(int nodeId);

        void InsertUpdateHost(Host host);

        void DeleteHost(int hostId, VirtualizationPlatform platform);
    }
}
