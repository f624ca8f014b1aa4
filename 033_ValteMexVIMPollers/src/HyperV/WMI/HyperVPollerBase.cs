/*
 * Supplies the shared base for Hyper-V WMI pollers. The public entry points pass the global, node
 * and credential settings to SetPameters, then call the abstract DoInventory or IsHyperVSupported
 * that each subclass implements. CreateWmiRequest gives every query a configured enumeration block
 * size, and GetWmiResult reads one property from the first returned row. Debug logging of poll
 * sections keeps a per-instance dictionary of stopwatches keyed by section id, so a Start call
 * must come before the matching End call for a duration to be reported.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using ValteMex.Net.WMI;
using ValteMex.Orion.Pollers.Framework;
using ValteMex.Orion.Pollers.Framework.WMI;
using ValteMex.VIM.Common.Helpers;
using ValteMex.VIM.Pollers.HyperV.Results;
using ValteMex.Orion.Core.SharedCredentials;

namespace ValteMex.VIM.Pollers.HyperV.WMI
{
    public abstract class HyperVPollerBase : WmiPollerBase, IInventory
    {
        /// <summary>
        /// Static readonly, so it is read once when the type is initialized, with 200 passed to the
        /// config helper as the default, and it is applied to every request built by
        /// CreateWmiRequest.
        /// </summary>
        protected static readonly int WmiRequestBlockSize = ConfigSettingHelper.GetInt("WmiRequest.EnumerationOptions.BlockSize", 200);

        /// <summary>
        /// Start opens a timed section. End stops it and reports the elapsed time. OneTime reports
        /// the elapsed time of a still-open section without stopping it.
        /// </summary>
        protected enum LoggingPhase
        {
            OneTime,
            Start,
            End
        }

        /// <summary>
        /// Maps a section id to its running stopwatch. Entries are added on Start and removed on
        /// End, so a section that never gets an End stays here for the life of the poller instance.
        /// </summary>
        Dictionary<string, Stopwatch> stopwatchDictionary = new Dictionary<string, Stopwatch>();

        /// <summary>
        /// Uses the HyperVPollerResult type name as the result type.
        /// </summary>
        protected HyperVPollerBase(string pollerType) : base(pollerType, typeof(HyperVPollerResult).Name)
        {
        }

        protected HyperVPollerBase(string pollerType, string resultType) : base(pollerType, resultType)
        {
        }

        /// <summary>
        /// Settings are applied first so that the protected overload, which each subclass
        /// implements, runs with this node's settings and credentials.
        /// </summary>
        public InventoryResultBase DoInventory(GlobalSettingsBase globalSettings, SettingsBase nodeSettings, InventorySettingsBase inventorySettings, Credential credentials)
        {
            SetPameters(globalSettings, nodeSettings, credentials);
            return DoInventory(inventorySettings);
        }

        /// <summary>
        /// Virtual so a subclass can replace the whole check; otherwise it follows the same order
        /// as DoInventory.
        /// </summary>
        public virtual bool IsHyperVSupported(GlobalSettingsBase globalSettings, SettingsBase nodeSettings, Credential credentials)
        {
            SetPameters(globalSettings, nodeSettings, credentials);
            return IsHyperVSupported();
        }

        protected abstract InventoryResultBase DoInventory(InventorySettingsBase inventorySettings);

        /// <summary>
        /// Keeps the base duration recording and also feeds the Hyper-V WMI average-duration
        /// performance counter.
        /// </summary>
        protected override void RecordDuration(long elapsedTicks)
        {
            base.RecordDuration(elapsedTicks);
            PollerPerformanceCounters.Instance.IncreaseAvgWmiHyperVPollerDuration(elapsedTicks);
        }

        protected abstract bool IsHyperVSupported();

        /// <summary>
        /// Only the first row of the result is read and later rows are ignored. An empty result
        /// yields default(TResult), for example 0 for int or null for string. The reader is
        /// disposed in both cases.
        /// </summary>
        protected virtual TResult GetWmiResult<TResult>(WmiRequest wmiRequest, string propertyName) where TResult : IConvertible
        {
            using (var reader = this.Manager.Query(wmiRequest))
            {
                if (reader.Read())
                {
                    return WmiReaderHelper.ReadValue<TResult>(reader, propertyName);
                }
                return default(TResult);
            }
        }

        /// <summary>
        /// Builds the request through the base, then sets its enumeration block size from
        /// WmiRequestBlockSize.
        /// </summary>
        protected WmiRequest CreateWmiRequest(System.Management.ObjectQuery query)
        {
            var request = base.CreateWmiRequest(query);

            // This setting will return query results in blocks of block size.
            request.EnumerationOptions.BlockSize = WmiRequestBlockSize;

            return request;
        }

        /// <summary>
        /// Each short overload passes null for the missing description or object and ends up in the
        /// overload that takes the section id from the call stack.
        /// </summary>
        protected virtual void LogPollDetails(LoggingPhase phase)
        {
            this.LogPollDetails(phase, null, null);
        }

        protected virtual void LogPollDetails(LoggingPhase phase, object objectToLog)
        {
            this.LogPollDetails(phase, null, objectToLog);
        }

        protected virtual void LogPollDetails(LoggingPhase phase, string phaseDescription)
        {
            this.LogPollDetails(phase, phaseDescription, null);
        }

        protected virtual void LogPollDetails(LoggingPhase phase, string phaseDescription, object objectToLog)
        {
            try
            {
                // Returning early skips the stack walk when debug logging is off.
                if (!log.IsDebugEnabled)
                {
                    return;
                }

                // Frame 0 is this method. The first frame whose method name differs becomes the
                // section id, and because the other overloads share this name they are skipped
                // too. For example, a call to LogPollDetails(phase) from a method named LoadVms
                // gives the section "LoadVms", so Start and End calls made from the same method
                // share one stopwatch.
                var stackTrace = new StackTrace();
                string currentMethodName = stackTrace.GetFrame(0).GetMethod().Name;
                var caller = stackTrace.GetFrames().FirstOrDefault(frame => !frame.GetMethod().Name.Equals(currentMethodName, StringComparison.Ordinal));
                // The caller is null only when every frame has this method's name, and then
                // "Unknown" is used.
                string callerName = caller != null ? caller.GetMethod().Name : "Unknown";
                this.LogPollDetails(callerName, phase, phaseDescription, objectToLog);
            }
            catch (Exception ex)
            {
                // Logging failures are caught and written at debug level, so they do not interrupt
                // the poll.
                log.DebugFormat("Error during logging poll details: {0}", ex);
            }
        }

        protected virtual void LogPollDetails(string sectionId, LoggingPhase phase, string phaseDescription, object objectToLog)
        {
            try
            {
                if (!log.IsDebugEnabled)
                {
                    return;
                }

                // A null or empty id logs nothing and leaves the stopwatches untouched.
                if (String.IsNullOrEmpty(sectionId))
                {
                    return;
                }

                long? elapsedMilliseconds = null;
                switch (phase)
                {
                    case LoggingPhase.OneTime:
                        Stopwatch oneTimeStopwatch;
                        // Reads the time without stopping, so the section keeps running.
                        if (this.stopwatchDictionary.TryGetValue(sectionId, out oneTimeStopwatch))
                        {
                            elapsedMilliseconds = oneTimeStopwatch.ElapsedMilliseconds;
                        }
                        break;

                    case LoggingPhase.Start:
                        var stopwatch = new Stopwatch();
                        // The indexer replaces any stopwatch already stored under this id, so a
                        // second Start restarts the timing.
                        this.stopwatchDictionary[sectionId] = stopwatch;
                        stopwatch.Start();
                        break;

                    case LoggingPhase.End:
                        Stopwatch endStopwatch;
                        // An End without a matching Start still logs the phase, but with no
                        // elapsed time.
                        if (this.stopwatchDictionary.TryGetValue(sectionId, out endStopwatch))
                        {
                            endStopwatch.Stop();
                            elapsedMilliseconds = endStopwatch.ElapsedMilliseconds;
                            this.stopwatchDictionary.Remove(sectionId);
                        }
                        break;
                }

                var sb = new StringBuilder();
                // For example, the description "VMs" becomes " (VMs)", which gives "Section
                // [LoadVms], Phase [End (VMs)]".
                phaseDescription = String.IsNullOrEmpty(phaseDescription) ? String.Empty : String.Format(" ({0})", phaseDescription);
                sb.AppendFormat("Section [{0}], Phase [{1}{2}]", sectionId, phase, phaseDescription);
                if (elapsedMilliseconds.HasValue)
                {
                    sb.AppendLine();
                    sb.AppendFormat("Elapsed time from [{0}] phase: {1} ms", LoggingPhase.Start, elapsedMilliseconds);
                }
                // Object properties are dumped only when verbose logging is also on.
                if (log.IsVerboseEnabled && objectToLog != null)
                {
                    sb.AppendLine();

                    var dumpPropertiesText = LoggingHelper.DumpObjectProperties(objectToLog);
                    sb.Append(dumpPropertiesText);
                }
                log.Debug(sb.ToString());
            }
            catch (Exception ex)
            {
                log.DebugFormat("Error during logging poll details: {0}", ex);
            }
        }

    }

    public class VirtualSystemSettingDataItem
    {
        public string SystemName { get; set; }
        public string ManagedPath { get; set; }
        public string BiosGuid { get; set; }
    }
}
