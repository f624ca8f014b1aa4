using System;
using System.Linq;
using ValteMex.Logging;
using ValteMex.Orion.Core.Common.DALs;
using ValteMex.Orion.Core.Common.Models;

namespace ValteMex.VIM.Common
{
    /// <summary>
    /// An ESX host gets its CPU and memory from the VMware API, so the node's own CPU and memory pollers do not apply.
    /// </summary>
    public static class OrionNodeHelper
    {
        private static readonly Log log = new Log();

        public static bool IsInvalidPollerTypeForEsx(string pollerType)
        {
            return pollerType != null
                   && (pollerType.StartsWith("N.Cpu.", StringComparison.OrdinalIgnoreCase)
                       || pollerType.StartsWith("N.Memory.", StringComparison.OrdinalIgnoreCase));
        }

        public static void DeleteInvalidPollersForEsxHost(Node node)
        {
            if (node == null)
                return;

            var pollersDal = new PollersDAL();
            string[] invalid = pollersDal.GetNetObjectPollers("N", node.ID)
                .Select(p => p.PollerType)
                .Where(IsInvalidPollerTypeForEsx)
                .ToArray();

            if (invalid.Length == 0)
                return;

            log.InfoFormat("Removing pollers {0} of ESX host node {1}", string.Join(", ", invalid), node.ID);
            pollersDal.Delete("N", node.ID, invalid);
        }
    }
}
