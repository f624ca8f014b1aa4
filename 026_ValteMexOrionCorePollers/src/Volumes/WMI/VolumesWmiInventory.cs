/*
 * Discovers the volumes of a Windows node over WMI and reports which volume poller types it
 * supports. DoInventory resets the progress counter, queries native volumes and then mount points,
 * and turns every details result into a DiscoveredVolume after two fixed memory entries. It then
 * probes the three volume proxy pollers for support. Errors in either volume query or in poller
 * detection are caught and logged, so a partial or empty result is still returned with Outcome
 * Success.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Management;
using ValteMex.Common.Snmp;
using ValteMex.Logging;
using ValteMex.Net.WMI;
using ValteMex.Orion.Common;
using ValteMex.Orion.Core.Models.DiscoveredObjects;
using ValteMex.Orion.Core.Pollers.Volumes.Results;
using ValteMex.Orion.Core.Pollers.Volumes.Settings;
using ValteMex.Orion.Pollers.Framework;
using ValteMex.Orion.Pollers.Framework.WMI;

namespace ValteMex.Orion.Core.Pollers.Volumes.WMI
{
    public class VolumesWmiInventory : WmiInventoryBase, IInventoryProgress
    {
        /// <summary>
        /// Probed by DetectSupportedPollers. Parameterless constructors are used, so these
        /// instances carry no grouping state.
        /// </summary>
        internal List<VolumePollerBase> DetectPollers = new List<VolumePollerBase>
                                                                              {
                                                                                  new VolumeDetailsPoller(), 
                                                                                  new VolumeStatisticsPoller(),
                                                                                  new VolumeStatusPoller() 
                                                                              };
        /// <summary>
        /// Passed by ref into ReadAllPollResults so those readers can update it while rows are
        /// read. DiscoveredElements exposes it as progress.
        /// </summary>
        private int discoveredVolumes = 0;
        public int DiscoveredElements => this.discoveredVolumes;

        protected override InventoryResultBase DoInventory(InventorySettingsBase inventorySettings)
        {
            // reset Discovery progress variables
            this.discoveredVolumes = 0;

            VolumesWmiInventoryResult result = new VolumesWmiInventoryResult();
            // The validated WMI settings drive the volume queries, while GetSupportedPollers
            // receives the original base settings.
            var settingTemp = SettingsHelper.ValidateInventorySettings<WmiInventorySettings>(inventorySettings);

            result.Volumes = IterateVolumesTable(settingTemp);

            InventoryPollersResult pollers = GetSupportedPollers(inventorySettings);

            result.PollerTypes = pollers.PollerTypes;
            // Set even when a volume query failed, because those errors are handled inside
            // RunPoll. If detection failed, PollerTypes comes from a Failed result.
            result.Outcome = ResultState.Success;
            return result;
        }
        
        protected override InventoryResultBase CreateResultInstance()
        {
            return new VolumesWmiInventoryResult();
        }

        protected List<DiscoveredVolume> IterateVolumesTable(WmiInventorySettings settings)
        {
            log.Debug($"Wmi Volumes iteraion started");
            List<VolumeWmiDetailsResult> listPolledDetails = RunPoll(settings);
            List<DiscoveredVolume> discoveryVolumes = GetDiscoveryVolumes(listPolledDetails);
            log.Debug($"Wmi Volumes iteraion Ended");
            return discoveryVolumes;
        }

        /// <summary>
        /// The two queries sit in separate try blocks, so a failed native query still lets the
        /// mount point query run, and the reverse. Native results are appended before mount points,
        /// which fixes their VolumeIndex order later.
        /// </summary>
        private List<VolumeWmiDetailsResult> RunPoll(WmiInventorySettings settings)
        {
            var listPolledDetails = new List<VolumeWmiDetailsResult>();
            try
            {
                var selectQuery = NativeVolumeDetailsPoller.GetVolumeDetailsQuery();
                var wmiRequest = CreateWmiRequest(selectQuery);

                using (IDataReader dataReader = Manager.Query(wmiRequest))
                {
                    listPolledDetails.AddRange(NativeVolumeDetailsPoller.ReadAllPollResults(dataReader, ref this.discoveredVolumes));
                }
            }
            catch (Exception exc)
            {
                log.Error("Error in native volume detection", exc);
            }

            // Mount points are not queried on Windows 2000 or earlier, so only native volumes are
            // returned there.
            if (OSVersionHelper.IsWindows2000OrBelow(settings.WindowsVersion))
            {
                return listPolledDetails;
            }

            try
            {
                var selectQuery = MountPointDetailsPoller.GetVolumeDetailsQuery();
                var wmiRequest = CreateWmiRequest(selectQuery);

                using (IDataReader dataReader = Manager.Query(wmiRequest))
                {
                    listPolledDetails.AddRange(MountPointDetailsPoller.ReadAllPollResults(dataReader, ref this.discoveredVolumes));
                }
            }
            catch (Exception exc)
            {
                log.Error("Error in mount point volume detection", exc);
            }

            return listPolledDetails;
        }

        /// <summary>
        /// Indices start at 1: Physical Memory gets 1 and Virtual Memory gets 2, whether or not any
        /// volume was polled. Polled volumes follow in list order; for example, two native volumes
        /// and one mount point get 3, 4 and 5.
        /// </summary>
        private List<DiscoveredVolume> GetDiscoveryVolumes(List<VolumeWmiDetailsResult> listPolledDetails)
        {
            var volumeIndex = 1;

            var discoveryVolumes = new List<DiscoveredVolume>(listPolledDetails.Count)
                                                                                        {
                                                                                            new DiscoveredVolume
                                                                                                {
                                                                                                // Every entry, the memory ones included, gets node
                                                                                                // ID 0 and is preselected.
                                                                                                DiscoveredNodeID = 0,
                                                                                                IsSelected = true,
                                                                                                VolumeDescription = VolumePhysicalMemoryStatisticsPoller.VolumeCaption,
                                                                                                VolumeIndex = volumeIndex++,
                                                                                                VolumeType = VolumeTypeHelper.GetVolumeTypeFromName(VolumePhysicalMemoryStatisticsPoller.VolumeType)
                                                                                                }
                                                                                            ,
                                                                                            new DiscoveredVolume
                                                                                                {
                                                                                                DiscoveredNodeID = 0,
                                                                                                IsSelected = true,
                                                                                                VolumeDescription = VolumeVirtualMemoryStatisticsPoller.VolumeCaption,
                                                                                                VolumeIndex = volumeIndex++,
                                                                                                VolumeType = VolumeTypeHelper.GetVolumeTypeFromName(VolumeVirtualMemoryStatisticsPoller.VolumeType)
                                                                                                }
                                                                                        };

            foreach (var details in listPolledDetails)
            {
                // Description comes from NewVolumeDescriptor, and the type is looked up from the
                // VolumeType name. DeviceId is copied only for polled volumes, not for the two
                // memory entries.
                DiscoveredVolume foundVolume
                = new DiscoveredVolume
                      {
                          DiscoveredNodeID = 0,
                          IsSelected = true,
                          VolumeDescription = details.NewVolumeDescriptor,
                          VolumeIndex = volumeIndex++,
                          VolumeType = VolumeTypeHelper.GetVolumeTypeFromName(details.VolumeType),
                          DeviceId = details.DeviceId
                      };

                discoveryVolumes.Add(foundVolume);
            }

            return discoveryVolumes;
        }

        /// <summary>
        /// A detection exception is logged at debug level with the target IP and turned into a
        /// Failed result, so DoInventory still completes.
        /// </summary>
        private InventoryPollersResult GetSupportedPollers(InventorySettingsBase inventorySettings)
        {
            try
            {
                return this.DetectSupportedPollers(DetectPollers, inventorySettings, true);
            }
            catch (Exception exc)
            {
                log.Debug(string.Format("WmiVolume Pollers detection failed for IP {0}", Settings.TargetIP), exc);
                return new InventoryPollersResult() { Outcome = ResultState.Failed };
            }
        }
    }
}
