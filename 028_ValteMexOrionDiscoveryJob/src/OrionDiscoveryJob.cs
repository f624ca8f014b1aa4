/*
 * Runs one discovery job under the job engine host. Execute reads the job description XML from the
 * host and lets Discover build the context, choose the plugins, run the discovery process and
 * collect each plugin's result. Execute then writes that result as UTF-8 XML to the result stream.
 * Cancel can come from another thread at any time; syncRoot guards the context, process and
 * canceled fields, so a cancel that arrives before the process exists is applied once it is
 * published. Progress is reported at most once a second unless the phase changes, and a final
 * report marks the run Finished or NotCompleted.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using ValteMex.JobEngine;
using ValteMex.JobEngine.Streaming;
using ValteMex.Logging;
using ValteMex.Orion.Common;
using ValteMex.Orion.Core.Discovery;
using ValteMex.Orion.Core.Models.Discovery;
using ValteMex.Orion.Core.Models.Enums;
using ValteMex.Orion.Discovery.Contract;
using ValteMex.Orion.Discovery.Contract.DiscoveryPlugin;
using ValteMex.Orion.Discovery.Contract.Protocols;
using ValteMex.Orion.Discovery.Framework.Interfaces;
using ValteMex.Orion.Discovery.Job.Discovery;
using ValteMex.Orion.Discovery.Job.Interfaces;
using ValteMex.Orion.Discovery.Job.Logging;

namespace ValteMex.Orion.Discovery.Job
{
    /// <summary>
    /// The discovery job: runs the discovery its <see cref="OrionDiscoveryJobDescription"/>
    /// describes with the discovery plugins installed beside it, reports the progress and hands the
    /// plugins' results back as the <see cref="DiscoveryResultStreamName"/> stream.
    /// </summary>
    public class OrionDiscoveryJob : IJob2
    {
        public const string DiscoveryResultStreamName = "DiscoveryResult";

        private static readonly Log log = new Log();
        private static readonly TimeSpan ProgressInterval = TimeSpan.FromSeconds(1);

        private readonly IDiscoveryManager discoveryManager = new DiscoveryManager();
        private readonly object syncRoot = new object();
        private IDiscoveryProcess process;
        private DiscoveryJobContext context;
        /// <summary>
        /// Records a Cancel that arrives before Discover has published the context and process, so
        /// it can be applied then.
        /// </summary>
        private bool canceled;

        public void Execute(IJobExecutionHost host)
        {
            if (host == null)
            {
                throw new ArgumentNullException("host");
            }

            try
            {
                JobDescription jobDescription = host.GetHostService<IJobDescriptionService>().JobDescription;
                // The job detail configuration is the XML form of OrionDiscoveryJobDescription.
                var description = SerializationHelper.FromXmlString<OrionDiscoveryJobDescription>(jobDescription.JobDetailConfiguration);
                DiscoveryResultBase result = Discover(description, host.GetHostService<IJobProgressService>());

                // The whole result is serialized first and written in one call; the using block
                // disposes the stream afterwards.
                using (Stream stream = host.GetHostService<IJobResultStorage>().CreateStream(DiscoveryResultStreamName))
                {
                    byte[] bytes = Encoding.UTF8.GetBytes(SerializationHelper.ToXmlString(result));
                    stream.Write(bytes, 0, bytes.Length);
                }
            }
            catch (Exception ex)
            {
                log.Error("Discovery job failed.", ex);
                // The failure is logged and rethrown, so the host still sees the job fail.
                throw;
            }
        }

        public void Execute(IJobResultStorage output)
        {
            // Only the host-based overload is supported; this one always throws.
            throw new NotSupportedException();
        }

        public void Cancel()
        {
            // If Discover has not yet published context and process, only canceled is set here,
            // and Discover applies it when it takes the lock.
            lock (syncRoot)
            {
                canceled = true;
                if (context != null)
                {
                    context.CanceledByUser = true;
                }
                if (process != null)
                {
                    process.Cancel();
                }
            }
        }

        private DiscoveryResultBase Discover(OrionDiscoveryJobDescription description, IJobProgressService progressService)
        {
            var jobContext = new DiscoveryJobContext(description.EngineId, description.ProfileId, description.HopCount, description.IcmpTimeout,
                description.SnmpConfiguration, description.DisableICMP, GetTechnologyPreference(description.PreferredPollingMethod),
                description.MaxThreadsInDetectionPhase, description.MaxThreadsInInventoryPhase)
            {
                VulnerabilityCheckDisabled = description.VulnerabilityCheckDisabled
            };
            // The plugin job descriptions are copied into the context, where plugin selection
            // below matches them by exact runtime type.
            jobContext.PluginJobDescriptions.AddRange(description.PluginJobDescriptions);

            // A plugin takes part when one of the job descriptions is of a type the plugin knows.
            List<IDiscoveryPlugin> plugins = DiscoveryHelper.GetOrderedDiscoveryPlugins()
                .Where(plugin => plugin.GetKnownTypes().Any(type => jobContext.PluginJobDescriptions.Any(d => d.GetType() == type)))
                .ToList();
            log.InfoFormat("Discovery of profile {0} on engine {1} with plugins {2}", jobContext.ProfileId, jobContext.EngineId,
                string.Join(", ", plugins.Select(p => p.GetType().Name)));

            // Starting is set on the progress object that every report sends, and is not cleared
            // in this method.
            var progress = new OrionDiscoveryJobProgressInfo { ProfileID = jobContext.ProfileId, Starting = true };
            // With MinValue, the time since the last report is far above one second, so the first
            // progress event is always reported.
            DateTime lastReport = DateTime.MinValue;
            IDiscoveryProcess discoveryProcess = discoveryManager.GetDiscoveryProcess(jobContext, plugins);
            // The lock on progress serializes the process's updates to the shared progress object
            // with the reports, including the final one below.
            discoveryProcess.OnPhaseProgress += (sender, e) =>
            {
                lock (progress)
                {
                    // The phase is captured before the update so a phase change is reported at
                    // once. An event 0.3 s after the last report that changes the phase is sent;
                    // one that keeps the phase is not.
                    DiscoveryPhase phase = progress.Status.Phase;
                    e.ProgressAction(progress);
                    if (phase != progress.Status.Phase || DateTime.UtcNow - lastReport >= ProgressInterval)
                    {
                        lastReport = DateTime.UtcNow;
                        ReportProgress(progressService, progress);
                    }
                }
            };

            // Publishing under syncRoot closes the race with Cancel: a cancel before this point is
            // replayed here, and any later one reaches the process directly.
            lock (syncRoot)
            {
                context = jobContext;
                process = discoveryProcess;
                if (canceled)
                {
                    jobContext.CanceledByUser = true;
                    discoveryProcess.Cancel();
                }
            }

            DiscoveryRun run = discoveryProcess.Run();
            new ResultDumpLogger().DumpDiscoveryResult(run, jobContext);

            // A job without a profile id reports profile 0.
            var result = new DiscoveryResultBase { EngineId = jobContext.EngineId, ProfileID = jobContext.ProfileId ?? 0 };
            // Results follow plugin order, each stamped with its plugin's full type name.
            foreach (IDiscoveryPlugin plugin in plugins)
            {
                DiscoveryPluginResultBase pluginResult = plugin.GetProfileResultFromDiscoveryRun(run, jobContext);
                pluginResult.PluginTypeName = plugin.GetType().FullName;
                result.PluginResults.Add(pluginResult);
            }

            lock (progress)
            {
                // A canceled run is reported as NotCompleted, any other as Finished, both with
                // phase Processing and an empty message.
                progress.Status = new DiscoveryComplexStatus(jobContext.CanceledByUser ? DiscoveryStatus.NotCompleted : DiscoveryStatus.Finished, string.Empty, DiscoveryPhase.Processing);
                progress.CanceledByUser = jobContext.CanceledByUser;
                ReportProgress(progressService, progress);
            }
            return result;
        }

        /// <summary>
        /// The preferred polling protocol comes first, the other one next and ICMP last.
        /// </summary>
        private static TechnologyPreferenceHelper GetTechnologyPreference(PreferredPollingMethod preferredPollingMethod)
        {
            // Any value other than WMI gives the SNMP-first order.
            return new TechnologyPreferenceHelper(preferredPollingMethod == PreferredPollingMethod.WMI
                ? new List<Type> { typeof(DiscoveredWmiContext), typeof(DiscoveredSnmpContext), typeof(DiscoveredIcmpContext) }
                : new List<Type> { typeof(DiscoveredSnmpContext), typeof(DiscoveredWmiContext), typeof(DiscoveredIcmpContext) });
        }

        private static void ReportProgress(IJobProgressService progressService, OrionDiscoveryJobProgressInfo progress)
        {
            // A failed report is only logged as a warning. A broken progress channel therefore
            // cannot abort discovery, and a failed final report cannot stop the result from being
            // returned.
            try
            {
                progressService.UpdateProgress(SerializationHelper.ToXmlString(progress));
            }
            catch (Exception ex)
            {
                log.Warn("Unable to report discovery progress.", ex);
            }
        }
    }
}
