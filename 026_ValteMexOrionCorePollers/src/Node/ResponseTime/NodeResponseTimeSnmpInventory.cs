/*
 * Background inventory plugin under the flag name SnmpStatus. DoInventory queries nothing: it
 * always reports success with the two native SNMP sub-poller types. ProcessResults then adds a
 * disabled assignment on the node for each of those types the node lacks. It returns false when
 * the result is not a successful InventoryPollersResult.
 */
using ValteMex.Orion.Core.Common.DALs;
using ValteMex.Orion.Core.Common.Models;
using ValteMex.Orion.Core.SharedCredentials;
using ValteMex.Orion.Pollers.Framework;
using ValteMex.Orion.Pollers.Framework.ICMP;
using System.Linq;

namespace ValteMex.Orion.Core.Pollers.Node.ResponseTime
{
    public class NodeResponseTimeSnmpInventory : IBackgroundInventoryPlugin
    {
        public string FlagName
        {
            get { return "SnmpStatus"; }
        }
        private IPollersDAL pollersDAL;

        public NodeResponseTimeSnmpInventory() : this(new PollersDAL())
        {
        }

        /// <summary>
        /// The DAL is stored without a null check.
        /// </summary>
        public NodeResponseTimeSnmpInventory(IPollersDAL pollersDAL)
        {
            this.pollersDAL = pollersDAL;
        }

        public InventoryResultBase DoInventory(GlobalSettingsBase setting, Credential credential, Core.Common.Models.Node node)
        {
            var result = new InventoryPollersResult { Outcome = ResultState.Success };

            result.PollerTypes.AddRange(NodeResponseTimeSnmpPoller.SubPollerTypes);

            return result;
        }

        public bool ProcessResults(InventoryResultBase result, Core.Common.Models.Node node)
        {
            var results = result as InventoryPollersResult;
            if (results != null && results.Outcome == ResultState.Success)
            {
                // An empty type list still counts as success but touches nothing.
                if (results.PollerTypes.Count > 0)
                {
                    //get pollers
                    var existingPollers = pollersDAL.GetNetObjectPollers("N", node.ID, results.PollerTypes.ToArray())
                        .Select(np => np.PollerType).ToArray();

                    //add pollers that are not configured for node
                    foreach (var poller in results.PollerTypes.Except(existingPollers))
                    {
                        // Only missing types are inserted, and as disabled. For example, if the
                        // node already has the status type, only the response-time type is added.
                        // Existing assignments keep their enabled state.
                        pollersDAL.Insert(new PollerAssignment("N", node.ID, poller) { Enabled = false });
                    }
                }

                return true;
            }

            return false;
        }
    }
}
