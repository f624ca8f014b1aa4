/*
 * Drives one discovery as a loop of hops over one shared ActivityContext. Each hop runs every
 * detection on each endpoint in parallel, then every applicable inventory step on the endpoints
 * left alive, and whatever those steps put into newEndpoints, minus endpoints already scheduled,
 * becomes the next hop. The loop ends when a hop yields no unseen endpoint or when cancellation is
 * flagged; then duplicates are merged if a result manager is given, and the post processing tasks
 * run in list order on the whole run. Progress travels as actions on OrionDiscoveryJobProgressInfo
 * raised through OnPhaseProgress by the process, by every activity and by the activity watcher.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using ValteMex.Common.Security;
using ValteMex.Logging;
using ValteMex.Orion.Core.Models.Discovery;
using ValteMex.Orion.Core.Models.Enums;
using ValteMex.Orion.Discovery.Contract;
using ValteMex.Orion.Discovery.Contract.Enums;
using ValteMex.Orion.Discovery.Contract.Interfaces;
using ValteMex.Orion.Discovery.Contract.Inventory;
using ValteMex.Orion.Discovery.Contract.PostProcessing;
using ValteMex.Orion.Discovery.Framework.Interfaces;
using ValteMex.Orion.Discovery.Framework.Model;

namespace ValteMex.Orion.Discovery.Framework
{
    /// <summary>
    /// Runs a discovery hop by hop. Each hop detects the protocols of its endpoints (ping, SNMP,
    /// WMI and the plugins' detections) and inventories the live ones; the endpoints that inventory
    /// steps find (subnets of routers, devices of switches) make the next hop. At the end the live
    /// endpoints are de-duplicated and the post processing tasks run on the result.
    /// </summary>
    public class DiscoveryProcess : IDiscoveryProcess
    {
        private static readonly Log log = new Log();
        /// <summary>
        /// Used for either phase when the constructor gets a thread count of 0 or less.
        /// </summary>
        private const int DefaultMaxThreads = 10;

        private readonly IConfigurationManager configurationManager;
        private readonly ICredentialManager credentialManager;
        private readonly DiscoveryProcessFlags flags;
        private readonly IList<Activity> detections;
        private readonly IList<InventoryStep> inventorySteps;
        private readonly IList<PostProcessingTask> postProcessingTasks;
        private readonly IDiscoveryProcessResultManager resultManager;
        private readonly int hopCount;
        private readonly int maxThreadsInDetectionPhase;
        private readonly int maxThreadsInInventoryPhase;
        /// <summary>
        /// Shared by all hops through the activity context: inventory steps add to it while a hop
        /// runs, and Run empties it between hops with TakeEndpoints.
        /// </summary>
        private readonly NewEndpointsStorage newEndpoints = new NewEndpointsStorage();

        public event EventHandler<PhaseProgressEventArgs> OnPhaseProgress;
        public event EventHandler<PhaseCompleteEventArgs> OnPhaseComplete;

        /// <summary>
        /// resultManager may be null when no plugin defines duplicate detectors; thread counts of 0
        /// or less use the default.
        /// </summary>
        public DiscoveryProcess(IConfigurationManager configurationManager, ICredentialManager credentialManager, DiscoveryProcessFlags flags,
            IList<Activity> detections, IList<InventoryStep> inventorySteps, IList<PostProcessingTask> postProcessingTasks,
            IDiscoveryProcessResultManager resultManager, int hopCount, int maxThreadsInDetectionPhase, int maxThreadsInInventoryPhase)
        {
            if (configurationManager == null) throw new ArgumentNullException("configurationManager");
            if (credentialManager == null) throw new ArgumentNullException("credentialManager");
            if (flags == null) throw new ArgumentNullException("flags");
            if (detections == null) throw new ArgumentNullException("detections");
            if (inventorySteps == null) throw new ArgumentNullException("inventorySteps");
            if (postProcessingTasks == null) throw new ArgumentNullException("postProcessingTasks");

            this.configurationManager = configurationManager;
            this.credentialManager = credentialManager;
            this.flags = flags;
            this.detections = detections;
            this.inventorySteps = inventorySteps;
            this.postProcessingTasks = postProcessingTasks;
            this.resultManager = resultManager;
            this.hopCount = hopCount;
            this.maxThreadsInDetectionPhase = maxThreadsInDetectionPhase > 0 ? maxThreadsInDetectionPhase : DefaultMaxThreads;
            this.maxThreadsInInventoryPhase = maxThreadsInInventoryPhase > 0 ? maxThreadsInInventoryPhase : DefaultMaxThreads;

            // Forwards each activity's progress to this process's subscribers; the cast requires
            // activities to raise PhaseProgressEventArgs.
            foreach (Activity activity in detections.Concat(inventorySteps).Concat(postProcessingTasks))
            {
                activity.OnActivityProgress += (sender, e) => RaiseProgress(((PhaseProgressEventArgs)e).ProgressAction);
            }
        }

        public DiscoveryRun Run()
        {
            var run = new DiscoveryRun { StartTime = DateTime.Now };
            Stopwatch watch = Stopwatch.StartNew();
            // One context serves every hop and both phases, so activities on parallel threads
            // share its configuration, credentials, flags and new endpoint storage; the watcher
            // reports the IP an activity started or ended on and how many endpoints are busy.
            var context = new ActivityContext(configurationManager, credentialManager, flags, newEndpoints,
                new ActivityWatcher((ip, busy) => RaiseProgress(x => { x.EndPointName = ip; x.ProcessingElementCount = busy; })));

            // EndpointIDs of every endpoint scheduled so far in this run; it keeps an endpoint
            // that a later hop finds again from being probed twice.
            var known = new HashSet<string>();
            List<DiscoveredEndpoint> endpoints = Distinct(GetConfiguredEndpoints(), known);
            RaiseProgress(x => { x.Starting = false; x.TotalHopCount = hopCount; });

            // hop only numbers the hops; hopCount enters only as the HopLeftCount of configured
            // endpoints and in progress.
            for (int hop = 0; endpoints.Count > 0 && !flags.CancelationInProgress; hop++)
            {
                // A for loop variable is one variable shared by all iterations, so the lambdas
                // below capture these copies to keep the values of the hop they were made in.
                int currentHop = hop;
                int count = endpoints.Count;
                log.InfoFormat("Discovery hop {0}: {1} endpoints", hop, count);

                RaiseProgress(x => SetPhase(x, DiscoveryPhase.Detection, currentHop, count));
                RunPhase(endpoints, maxThreadsInDetectionPhase, endpoint =>
                {
                    // Order matters: SNMP and WMI detection look for the ICMP context, so they see
                    // it only if the ping detection ran earlier for the same endpoint.
                    foreach (Activity detection in detections)
                    {
                        if (flags.CancelationInProgress)
                            return;
                        detection.Invoke(context, endpoint);
                    }
                });
                PhaseComplete("Detection", run);

                // Endpoints that no detection marked alive are neither inventoried nor part of the
                // result.
                List<DiscoveredEndpoint> alive = endpoints.Where(e => e.IsAlive).ToList();
                RaiseProgress(x => SetPhase(x, DiscoveryPhase.Inventory, currentHop, count));
                RunPhase(alive, maxThreadsInInventoryPhase, endpoint =>
                {
                    Stopwatch inventoryWatch = Stopwatch.StartNew();
                    foreach (InventoryStep step in inventorySteps)
                    {
                        if (flags.CancelationInProgress)
                            return;
                        // Each step decides per endpoint whether it applies; steps that report new
                        // endpoints feed the next hop.
                        if (step.ShouldExecute(endpoint))
                            step.Invoke(context, endpoint);
                    }
                    // Reached only when every step has finished; a cancellation return leaves time
                    // and status unset, though the endpoint is still added to run.Endpoints below.
                    endpoint.InventoryPhaseTime = inventoryWatch.Elapsed;
                    endpoint.DiscoveryStatus = DiscoveryOutcome.Success;
                });
                run.Endpoints.AddRange(alive);
                PhaseComplete("Inventory", run);

                // Example: hop 0 scheduled IDs A and B; if inventory reports B and C, hop 1 gets
                // only C, and an empty list ends the loop.
                endpoints = Distinct(newEndpoints.TakeEndpoints(), known);
            }

            // The processing phase is reported as hop 0 with the count before de-duplication.
            RaiseProgress(x => SetPhase(x, DiscoveryPhase.Processing, 0, run.Endpoints.Count));
            if (resultManager != null)
            {
                // Runs once after all hops, so it sees endpoints from every hop together; without
                // a result manager the list stays as collected.
                run.Endpoints = resultManager.RemoveDuplicates(run.Endpoints);
            }
            // Runs even after a cancellation, each task in list order on the same run object.
            foreach (PostProcessingTask task in postProcessingTasks)
            {
                task.Invoke(run);
            }
            PhaseComplete("Processing", run);

            watch.Stop();
            run.Elapsed = watch.Elapsed;
            // Canceled whenever the flag is set at this point, even if Cancel came after the last
            // hop had finished.
            run.Outcome = flags.CancelationInProgress ? DiscoveryOutcome.Canceled : DiscoveryOutcome.Success;
            log.InfoFormat("Discovery finished in {0}: {1} endpoints, {2}", run.Elapsed, run.Endpoints.Count, run.Outcome);
            return run;
        }

        public void Cancel()
        {
            log.Info("Discovery canceled");
            // Only sets the flag; Run and the activities check it between units of work, so work
            // in flight finishes before Run returns.
            flags.CancelationInProgress = true;
            // Keeps the current phase in the status while marking it as canceling.
            RaiseProgress(x => { x.CanceledByUser = true; x.Status = new DiscoveryComplexStatus(DiscoveryStatus.Canceling, string.Empty, x.Status.Phase); });
        }

        /// <summary>
        /// The single addresses and ranges of the static endpoint section, with the job's hop
        /// count.
        /// </summary>
        private IEnumerable<DiscoveredEndpoint> GetConfiguredEndpoints()
        {
            // An iterator, run inside Distinct's ToList; a missing section, or one of another
            // type, gives Run an empty first hop, so no detection or inventory runs and only
            // processing does.
            var section = configurationManager.GetSection("StaticEndpointConfiguration") as StaticEndpointConfigurationSection;
            if (section == null)
                yield break;

            foreach (StaticEndpointElement element in section.Endpoints)
            {
                IPAddress address;
                if (!IPAddress.TryParse(element.IPAddress, out address))
                {
                    log.WarnFormat("Static endpoint [{0}] is not an IP address.", element.IPAddress);
                    continue;
                }
                // The endpoint is named by the parsed address's text rather than the configured
                // string, and gets the full hop count.
                yield return new DiscoveredEndpoint(address.ToString()) { IPAddress = address, HopLeftCount = hopCount };
            }

            foreach (IAddressRangeProvider range in section.AddressEnumerators)
            {
                // Only ranges that can themselves enumerate DiscoveredEndpoint contribute; others
                // are logged and skipped.
                var endpoints = range as IEnumerable<DiscoveredEndpoint>;
                if (endpoints == null)
                {
                    log.WarnFormat("Address range {0}-{1} can't be enumerated.", range.StartAddress, range.EndAddress);
                    continue;
                }
                foreach (DiscoveredEndpoint endpoint in endpoints)
                {
                    // Keeps a larger count the range already set: 3 with hopCount 1 stays 3, while
                    // 0 with hopCount 2 becomes 2.
                    endpoint.HopLeftCount = Math.Max(endpoint.HopLeftCount, hopCount);
                    yield return endpoint;
                }
            }
        }

        /// <summary>
        /// Leaves out the endpoints seen before in this discovery and remembers the new ones.
        /// </summary>
        private static List<DiscoveredEndpoint> Distinct(IEnumerable<DiscoveredEndpoint> endpoints, HashSet<string> known)
        {
            // known.Add is false for an ID already present, so only the first endpoint with an ID
            // survives, even within one batch; ToList runs the filter at once, and the default
            // string comparer makes IDs case-sensitive.
            return endpoints.Where(e => known.Add(e.EndpointID)).ToList();
        }

        private void RunPhase(List<DiscoveredEndpoint> endpoints, int maxThreads, Action<DiscoveredEndpoint> work)
        {
            // Blocks until every endpoint's work is done; an exception thrown by work surfaces
            // from Run as an AggregateException.
            Parallel.ForEach(endpoints, new ParallelOptions { MaxDegreeOfParallelism = maxThreads }, endpoint =>
            {
                work(endpoint);
                // Counts the endpoint even when its work returned early on cancellation.
                RaiseProgress(x => x.ProcessedElementCount += 1);
            });
        }

        private static void SetPhase(OrionDiscoveryJobProgressInfo progress, DiscoveryPhase phase, int hop, int elementCount)
        {
            progress.Status = new DiscoveryComplexStatus(DiscoveryStatus.InProgress, phase.ToString(), phase);
            progress.HopNumber = hop;
            progress.TotalElementCount = elementCount;
            // Each phase restarts the processed count that RunPhase increments.
            progress.ProcessedElementCount = 0;
        }

        private void RaiseProgress(Action<OrionDiscoveryJobProgressInfo> progressAction)
        {
            // Copying the delegate before the null check keeps a concurrent unsubscribe from
            // causing a null call; this runs on many parallel threads.
            EventHandler<PhaseProgressEventArgs> handler = OnPhaseProgress;
            if (handler != null)
                handler(this, new PhaseProgressEventArgs(progressAction));
        }

        private void PhaseComplete(string phaseName, DiscoveryRun run)
        {
            EventHandler<PhaseCompleteEventArgs> handler = OnPhaseComplete;
            if (handler != null)
                handler(this, new PhaseCompleteEventArgs(phaseName, run));
        }
    }
}
