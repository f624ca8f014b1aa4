/*
 * Decides during background inventory whether a node answers the F5-specific SNMP details check
 * and, when it does, moves its details poller assignment over to the F5 poller type. DoInventory
 * builds SNMP settings from the node, runs F5NodeDetailsPoller's inventory check and records that
 * poller type in an InventoryPollersResult. ProcessResults then takes that result and rewrites the
 * node's assignments through the shared pollersDAL. Assignments change only when DoInventory
 * succeeded and found at least one poller type.
 */
using System;
using System.Linq;
using System.Net;
using ValteMex.Logging;
using ValteMex.Orion.Core.Common.DALs;
using ValteMex.Orion.Core.Common.Models;
using ValteMex.Orion.Core.SharedCredentials;
using ValteMex.Orion.Pollers.Framework;
using ValteMex.Orion.Pollers.Framework.SNMP;

namespace ValteMex.Orion.Core.Pollers.Node.SNMP
{
    public class F5NodeDetailsBackgroundInventory : IBackgroundInventoryPlugin
    {
        private IPollersDAL pollersDAL;

        public string FlagName
        {
            get { return "F5NodeDetails"; }
        }

        /// <summary>
        /// The parameterless constructor uses a new PollersDAL; the other overload lets a different
        /// IPollersDAL be injected.
        /// </summary>
        public F5NodeDetailsBackgroundInventory() : this(new PollersDAL()) { }

        public F5NodeDetailsBackgroundInventory(IPollersDAL pollersDAL)
        {
            this.pollersDAL = pollersDAL;
        }

        public InventoryResultBase DoInventory(GlobalSettingsBase setting, Credential credential, Core.Common.Models.Node node)
        {
            // Outcome starts as Success and stays so unless a caught SnmpResponseException carries
            // a number other than 31002. An unsupported device therefore gives Success with an
            // empty PollerTypes list.
            var result = new InventoryPollersResult { Outcome = ResultState.Success };

            try
            {
                // IPAddress.Parse throws on a malformed node address, and only
                // SnmpResponseException is caught below, so that exception leaves the method.
                var snmpsettings = new SnmpSettings
                                       {
                                           AgentPort = (int)node.SNMPPort,
                                           ProtocolVersion = node.SNMPVersion,
                                           TargetIP = IPAddress.Parse(node.IpAddress)
                                       };

                var detailsPoller = new F5NodeDetailsPoller();
                var pollerResult = detailsPoller.DoInventory(setting, snmpsettings, new InventorySettingsBase(), credential) as InventoryPollerResult;
                if (pollerResult != null && pollerResult.IsSupported)
                {
                    result.PollerTypes.Add(F5NodeDetailsPoller.PollerType);
                }
            }
            catch(SnmpResponseException ex)
            {
                // Error number 31002 is the same number F5NodeDetailsPoller puts on its
                // NotSupported result; it leaves the outcome at Success with no poller types.
                if (ex.ErrorNumber != 31002)
                {
                    result.Outcome = ResultState.Failed;
                    result.Error = new ResultError { ErrorCode = ex.ErrorNumber, ErrorMessage = ex.Message };
                }
            }

            return result;
        }

        public bool ProcessResults(InventoryResultBase result, Core.Common.Models.Node node)
        {
            var pollersResult = result as InventoryPollersResult;
            if (pollersResult != null && pollersResult.Outcome == ResultState.Success)
            {
                if (pollersResult.PollerTypes.Count > 0)
                {                    
                    // Carries over the enabled flag of the generic details assignment, and with no
                    // existing assignment the F5 one is created enabled. Deleting both types
                    // before inserting leaves exactly one F5 assignment, so a disabled generic
                    // assignment becomes a single disabled F5 assignment.
                    var enabled = true;
                    var assignments = pollersDAL.GetNetObjectPollers("N", node.ID, new string[] { NodeDetailsPoller.PollerType });
                    if (assignments.Count() > 0)
                    {
                        enabled = assignments.First().Enabled;
                    }
                    pollersDAL.Delete("N", node.ID, new string[] { NodeDetailsPoller.PollerType, F5NodeDetailsPoller.PollerType });
                    pollersDAL.Insert(new PollerAssignment("N", node.ID, F5NodeDetailsPoller.PollerType) { Enabled = enabled });
                }
                return true;
            }

            return false;
        }
    }
}
