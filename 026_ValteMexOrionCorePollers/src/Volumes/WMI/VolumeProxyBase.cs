/*
 * Polls a group of volumes on one node through a single WMI connection and returns one result per
 * volume setting. DoPoll opens the connection, puts a shallow copy of it into a
 * VolumeGroupingStateData and passes that to PerformProxyDoPoll for each setting in order. The
 * derived classes do the per-volume work. If a WMI exception stops the loop, the polls already
 * finished keep their results. Failed results then fill the list up to the number of settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using ValteMex.Net.WMI;
using ValteMex.Logging;
using ValteMex.Orion.Core.Pollers.Volumes.Results;
using ValteMex.Orion.Core.Pollers.Volumes.Settings;
using ValteMex.Orion.Core.SharedCredentials;
using ValteMex.Orion.Pollers.Framework;
using ValteMex.Orion.Pollers.Framework.WMI;
using ValteMex.Common.Snmp;

namespace ValteMex.Orion.Core.Pollers.Volumes.WMI
{
    public abstract class VolumeProxyBase : VolumePollerBase, IPollerGrouped
    {
        /// <summary>
        /// Implementations poll one volume setting and can reuse the connection held in
        /// groupingStateData. Each call must return a result, because DoPoll adds the return value
        /// for every setting.
        /// </summary>
        protected abstract PollerResultBase PerformProxyDoPoll(WmiGlobalSettings globalSettings,
            WmiSettings nodeSettings, WmiVolumePollerSetting volPollerSetting,
            Credential credentials, VolumeGroupingStateData groupingStateData);

        public VolumeProxyBase(string pollerType, string resultType)
            : base(pollerType, resultType)
        {
        }

        protected void PopulatePartialFailreResults(int nPollerCounts, List<PollerResultBase> results,
            uint errorNumber, Exception ex)
        {
            // The count added is the number of settings minus the results already present. With 5
            // settings and 2 finished polls, 3 failed results are added. If the list is already
            // full or larger, nothing is added.
            int validResults = nPollerCounts - results.Count;

            for (int i = 0; i < validResults; i++)
            {
                PollerResultBase resultInstance = CreateResultInstance();

                // Every filler result gets the same error number and exception message, because
                // the failing volume is not known.
                resultInstance.Error = new ResultError(errorNumber, ex.Message);
                resultInstance.Outcome = ResultState.Failed;

                results.Add(resultInstance);
            }
        }

        #region IPoller Members

        public IList<PollerResultBase> DoPoll(GlobalSettingsBase globalSettings,
                                              SettingsBase nodeSettings,
                                              IEnumerable<PollerSettingsBase> pollerSettings,
                                              Credential credentials)
        {
            // The count is taken before the try block so the catch handlers can pad the list to
            // this size.
            int nPollerCounts = pollerSettings.Count();
            List<PollerResultBase> results = new List<PollerResultBase>(nPollerCounts);
            try
            {
                SetPameters(globalSettings, nodeSettings, credentials);

                if (log.IsDebugEnabled)
                {
                    log.DebugFormat("Running Groupped Volume {0} Poll for node:{1} VolumesCount:{2}",
                        Description.PollerType, Settings, pollerSettings.Count());
                }

                SetPameters(globalSettings, nodeSettings, credentials);

                WmiRequest request = CreateWmiRequest(null);
                using (WmiConnection connection = Manager.OpenConnection(request))
                {
                    // The grouping data is disposed by its own using block, before the
                    // connection's using block ends.
                    var groupingData = new VolumeGroupingStateData
                    {
                        Connection = connection.GetShallowCopy(),
                    };

                    using (groupingData)
                    {
                        foreach (WmiVolumePollerSetting volPollerSetting in pollerSettings)
                        {
                            // Globals and Settings here are the base-class properties, not the raw
                            // method arguments.
                            var result = PerformProxyDoPoll(Globals, Settings,
                                                                   volPollerSetting, credentials, groupingData);
                            results.Add(result);
                        }
                    }
                }
            }
            catch (WmiHostNotRespondingException ex)
            {
                // A host that does not respond is logged only at debug level. Other WMI exceptions
                // below are logged as errors. Both update the same error counter.
                PollerBasicPerfCounters.Instance.IncrementWmiPollerErrorCount();

                if (log.IsDebugEnabled)
                {
                    log.DebugFormat("Group Volume Poller {0} on {1} failed: {2}",
                        Description.PollerType, Settings.TargetIP, ex.Message);
                }
                PopulatePartialFailreResults(nPollerCounts, results, ex.ErrorNumber, ex);
            }
            catch (WmiExceptionBase ex)
            {
                PollerBasicPerfCounters.Instance.IncrementWmiPollerErrorCount();

                if (log.IsErrorEnabled)
                {
                    log.ErrorFormat("Group Volume Poller {0} on {1} failed: {2}",
                        Description.PollerType, Settings.TargetIP, ex.Message);
                }

                PopulatePartialFailreResults(nPollerCounts, results, ex.ErrorNumber, ex);
            }

            // Exceptions that are not WMI exceptions are not caught here and reach the caller.
            return results;
        }

        #endregion
    }

}
