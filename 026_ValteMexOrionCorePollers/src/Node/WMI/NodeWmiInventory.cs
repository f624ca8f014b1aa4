/*
 * Runs WMI inventory for a Windows node. It first polls the node's details, then uses the reported
 * Windows version to pick which details and uptime poller types apply. DetectDetailsPollers and
 * DetectUptimePollers hold the candidates, which are checked through DetectSupportedPollers. The
 * details poll must succeed before either list is checked. Any exception ends the run as Failed
 * without poller types.
 */
using System;
using System.Collections.Generic;
using ValteMex.Orion.Core.Pollers.Node.Results;
using ValteMex.Orion.Core.Pollers.Node.Settings;
using ValteMex.Orion.Pollers.Framework;
using ValteMex.Orion.Pollers.Framework.WMI;

namespace ValteMex.Orion.Core.Pollers.Node.WMI
{
    public class NodeWmiInventory : WmiInventoryBase
    {
        /// <summary>
        /// Candidate details pollers, in the order they are passed to DetectSupportedPollers:
        /// Vista, XP, then generic.
        /// </summary>
        internal List<NodePollerBase> DetectDetailsPollers = new List<NodePollerBase>
                             {
                                    new NodeDetailsPollerVista(),
                                    new NodeDetailsPollerXP(),
                                    new NodeDetailsPollerGeneric(),
                             };

        internal List<NodePollerBase> DetectUptimePollers = new List<NodePollerBase>
                             {
                                    new NodeUptimePollerXP(),
                                    new NodeUptimePollerGeneric()
                             };

        protected override InventoryResultBase CreateResultInstance()
        {
            return new WinNodeInventoryResult();
        }

        protected override InventoryResultBase DoInventory(InventorySettingsBase inventorySettings)
        {
            var result = new WinNodeInventoryResult();
            var pollers = new List<string>();

            var settings = inventorySettings.ValidateInventorySettings<NodeDetailsInventorySettings>();
            var collectMac = settings.CollectMAC;
            
            // Check to see if we can collect details information

            var details = new NodeDetailsPollerGeneric();
            try
            {
                // The details result also supplies the Version used by both detection steps below,
                // which is why this poll has to run first.
                result.Details = (WinNodeDetailsResult)details.DoPoll(Globals, Settings, new NodeDetailsPollerSettings(collectMac), Credentials);
            }
            catch (Exception ex)
            {
                log.Debug(string.Format("Node Details poll failed for IP {0}", Settings.TargetIP), ex);
                result.Outcome = ResultState.Failed;

                // If we cant pull the details information there is no point in processing further.
                return result;
            }

            // Collect supported node details pollers
            try
            {
                var detailsPollersResult = DetectSupportedPollers(DetectDetailsPollers, new WmiInventorySettings(result.Details.Version), false);
                // A non-Success detection outcome adds no poller types but does not stop the run;
                // only an exception does.
                if (detailsPollersResult.Outcome == ResultState.Success)
                {
                    pollers.AddRange(detailsPollersResult.PollerTypes);
                }
            }
            catch (Exception ex)
            {
                log.Debug(string.Format("Node Details Pollers detection failed for IP {0}", Settings.TargetIP), ex);
                result.Outcome = ResultState.Failed;

                return result;
            }

            try
            {
                // Uses the same Version as the details detection, so one details poll serves both
                // checks.
                var uptimePollersResult = DetectSupportedPollers(DetectUptimePollers, new WmiInventorySettings(result.Details.Version), false);
                if (uptimePollersResult.Outcome == ResultState.Success)
                {
                    pollers.AddRange(uptimePollersResult.PollerTypes);
                }
            }
            catch (Exception ex)
            {
                log.Debug(string.Format("Node Uptime Pollers detection failed for IP {0}", Settings.TargetIP), ex);
                result.Outcome = ResultState.Failed;

                return result;
            }

            // Details poller types come before uptime types; for example, two details types and
            // one uptime type give a three-entry list in that order. PollerTypes is assigned only
            // on this path.
            result.PollerTypes = pollers;
            result.Outcome = ResultState.Success;

            return result;
        }
    }
}
