/*
 * Records which router runs each job that is handed to a remote router, combining a persistent
 * store with in-memory caches. Recurring jobs are written to the store against a numeric router
 * id, resolved through a cached router table, and mirrored as throttle descriptions. One-time jobs
 * are kept only in memory with an expiry time and cleared by a timer. GetJobRouterUri looks in the
 * store first, then the one-time table, and falls back to the local named-pipe router; jobs on a
 * local router are therefore never tracked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using ValteMex.JobEngine.Throttling;
using ValteMex.Logging;

namespace ValteMex.JobEngine.Routing
{
    public class RouterTrackingStoreCache : IRouterTrackingStoreCache
    {
        readonly Log log = new Log();

        private IRouterDAL store;

        /// <summary>
        /// Maps router Uri strings to their store ids; guarded by cacheLock, which is static and so
        /// shared by every instance.
        /// </summary>
        private IDictionary<string, int> registeredRouters = new Dictionary<string, int>(10);
        /// <summary>
        /// Job id to (expiry, router Uri) for remote one-time jobs; null while empty, and created
        /// together with the cleanup timer on first use.
        /// </summary>
        private Dictionary<Guid, Tuple<DateTime, Uri>> oneShotJobTracking;
        private readonly object oneShotLock = new object();

        private Uri localUri = new Uri("net.pipe://localhost/valtemex/jobengine/router");
        private static readonly object cacheLock = new object();

        private Timer timerClearOneShots;

        private readonly Dictionary<Guid, ThrottleJobDescription> remoteJobs = new Dictionary<Guid, ThrottleJobDescription>();
        private readonly Dictionary<Guid, Uri> remoteResults = new Dictionary<Guid, Uri>();

        /// <summary>
        /// A one-time job's timeout is capped at this, and TrackRemoteJobInMemoryOnly uses it as
        /// the whole tracking period.
        /// </summary>
        internal TimeSpan maxExpiration = TimeSpan.FromDays(1); // will set to jobtimout or maxExpiration
        internal TimeSpan timerCheck = TimeSpan.FromMinutes(10); // timer to remove expired jobs from cache

        public RouterTrackingStoreCache(IRouterDAL store)
        {
            this.store = store;
            Load();
        }

        /// <summary>
        /// Replaces the router table with the store's list and adds the local router Uri with id 0
        /// if the store did not list it, so lookups for it are answered from the cache.
        /// </summary>
        private void Load()
        {
            lock (cacheLock)
            {
                registeredRouters = store.GetAllRegisteredRouters();
                if (!registeredRouters.ContainsKey(localUri.ToString()))
                {
                    registeredRouters.Add(localUri.ToString(), 0);
                }
            }
        }
        public void TrackAddedJob(Guid jobID, ScheduledJob job, IJobExecutionRouterProxy router)
        {
            // Local jobs need no entry, since GetJobRouterUri falls back to the local router
            // anyway.
            if (!router.IsRemote())
            {
                return;
            }

            // One-time jobs go only to the in-memory table; recurring jobs are stored against the
            // router id and also kept as throttle descriptions.
            if (job.IsOneTimeJob())
            {
                TrackOneShotJob(jobID, job, router.RouterUri());
            }
            else
            {
                store.TrackAddedJob(jobID, GetRegisteredRouter(router.RouterUri().ToString()));
                lock (remoteJobs)
                {
                    remoteJobs[jobID] = ThrottleJobDescription.FromScheduledJob(jobID, job);
                }
            }
        }

        public void TrackUpdatedJob(Guid jobID, ScheduledJob job, IJobExecutionRouterProxy router)
        {
            // only remove if it is one time job (router doesn't change due to update - all updates set AddedTime and start a new job)
            if (!router.IsRemote())
            {
                return;
            }

            // A recurring job keeps its stored routing entry; only its throttle description is
            // refreshed.
            if (!job.IsOneTimeJob())
            {
                lock (remoteJobs)
                {
                    remoteJobs[jobID] = ThrottleJobDescription.FromScheduledJob(jobID, job);
                }
                return; // no need to remove, since it only gets moved to another router
            }

            // A one-time job moves into the in-memory table and its stored entry is removed.
            TrackOneShotJob(jobID, job, router.RouterUri());
            store.RemoveTrackedJob(jobID);
        }

        public void RemoveTrackedJob(Guid jobID, IJobExecutionRouterProxy router)
        {
            // only remove tracked jobs if it is remote
            if (!router.IsRemote())
            {
                return;
            }

            store.RemoveTrackedJob(jobID);
            lock (remoteJobs)
            {
                remoteJobs.Remove(jobID);
            }
        }

        /// <summary>
        /// Remembers a job that runs on a remote router without storing it, for as long as a
        /// one-time job is kept.
        /// </summary>
        public void TrackRemoteJobInMemoryOnly(Guid jobID, Uri routerUri)
        {
            lock (oneShotLock)
            {
                if (oneShotJobTracking == null)
                {
                    oneShotJobTracking = new Dictionary<Guid, Tuple<DateTime, Uri>>();
                    this.timerClearOneShots = new Timer(ClearOneShotJobs, null, timerCheck, timerCheck);
                }
                // No run time or timeout is known here, so the expiry is now plus maxExpiration;
                // with the default of one day, a job tracked at noon expires at noon the next day.
                oneShotJobTracking[jobID] = new Tuple<DateTime, Uri>(DateTime.UtcNow.Add(maxExpiration), routerUri);
            }
        }

        public void RegisterRemoteResults(Guid jobId, Uri targetRouterUri)
        {
            lock (remoteResults)
            {
                remoteResults[jobId] = targetRouterUri;
            }
        }

        public bool AreRemoteResults(Guid jobId)
        {
            lock (remoteResults)
            {
                return remoteResults.ContainsKey(jobId);
            }
        }

        public Uri GetRemoteResultsRouterUri(Guid jobId)
        {
            lock (remoteResults)
            {
                Uri routerUri;
                return remoteResults.TryGetValue(jobId, out routerUri) ? routerUri : null;
            }
        }

        public void DeleteRemoteResults(Guid jobId)
        {
            lock (remoteResults)
            {
                remoteResults.Remove(jobId);
            }
        }

        /// <summary>
        /// The recurring jobs this router placed on remote routers.
        /// </summary>
        public IEnumerable<ThrottleJobDescription> GetThrottleJobDescriptions()
        {
            lock (remoteJobs)
            {
                // Returns a copy so callers can enumerate it after the lock is released while
                // other threads change remoteJobs.
                return remoteJobs.Values.ToList();
            }
        }

        private void TrackOneShotJob(Guid jobID, ScheduledJob job, Uri router)
        {
            DateTime expiration = job.GetRunOnceTime();
            // Expiry is the scheduled run time plus the job timeout, capped at maxExpiration: a
            // run at 12:00 with a 2-hour timeout expires at 14:00, while a 3-day timeout is cut to
            // the default one day and expires at 12:00 the next day.
            expiration = expiration.Add(job.Job.Timeout > maxExpiration ? maxExpiration : job.Job.Timeout);

            if (log.IsDebugEnabled)
            {
                log.DebugFormat("Tracking remote oneshot job {0}, expiration={1}", jobID, expiration);
            }

            // add/update remote one shots
            lock (oneShotLock)
            {
                // The first tracked job creates the table and starts the timer, which first fires
                // after timerCheck and then every timerCheck.
                if (oneShotJobTracking == null)
                {
                    oneShotJobTracking = new Dictionary<Guid, Tuple<DateTime, Uri>>();
                    this.timerClearOneShots = new Timer(ClearOneShotJobs, null, timerCheck, timerCheck);
                }
                oneShotJobTracking[jobID] = new Tuple<DateTime, Uri>(expiration, router);
            }
        }

        private void ClearOneShotJobs(Object state)
        {
            lock (oneShotLock)
            {
                if (oneShotJobTracking == null)
                {
                    return;
                }
                DateTime now = DateTime.UtcNow;
                // Expired keys are collected into a list first because the dictionary cannot be
                // modified while it is being enumerated.
                var list = oneShotJobTracking.Where(n => n.Value.Item1 < now).Select(n => n.Key).ToList();
                list.ForEach(n =>
                    {
                        if (log.IsDebugEnabled)
                        {
                            log.DebugFormat("Remove tracked oneshot job {0}", n);
                        }
                        oneShotJobTracking.Remove(n);
                    }
                );
                // When nothing is left, the table is set to null and the timer disposed, so the
                // next tracked job creates both again.
                if (oneShotJobTracking.Count == 0)
                {
                    oneShotJobTracking = null;
                    this.timerClearOneShots.Dispose();
                }
            }
        }

        /// <summary>
        /// An expired one-time entry is still returned here until the timer removes it, since only
        /// the key is checked.
        /// </summary>
        public Uri GetJobRouterUri(Guid jobId)
        {
            // look in routing table first
            Uri router = store.GetJobRouterUri(jobId);
            if (router != null)
            {
                return router;
            }

            // look in remote oneshot table (some cleanup will happen, but it doesn't matter - this cache exists only for the life of this JobEngine)
            lock (oneShotLock)
            {
                if (oneShotJobTracking != null && oneShotJobTracking.ContainsKey(jobId))
                {
                    return oneShotJobTracking[jobId].Item2;
                }
            }

            // return the localUri
            return localUri;
        }

        private int GetRegisteredRouter(string uri)
        {
            if (string.IsNullOrEmpty(uri)) throw new ArgumentNullException("uri");

            lock (cacheLock)
            {
                if (registeredRouters.ContainsKey(uri))
                {
                    return registeredRouters[uri];
                }
                int id;
                // If the store lookup throws ApplicationException, the router is registered
                // instead, and either way the id is cached so later calls skip the store; a null
                // or empty Uri throws ArgumentNullException first.
                try
                {
                    id = store.GetRegisteredRouter(uri);
                }
                catch (ApplicationException)
                {
                    id = store.RegisterRouter(uri);
                }
                registeredRouters.Add(uri, id);
                return id;
            }
        }

        public IDictionary<Uri, int> GetAllRegisteredRouters()
        {
            lock (cacheLock)
            {
                // Builds a new dictionary keyed by parsed Uri objects, so callers get a copy and
                // cannot change the cache.
                return registeredRouters.ToDictionary(n => new Uri(n.Key), n => n.Value);
            }
        }

        // implement IDisposable to removed timer
        public void Dispose()
        {
            // Only the cleanup timer is released; the in-memory tables are left as they are.
            if (this.timerClearOneShots != null)
            {
                this.timerClearOneShots.Dispose();
                this.timerClearOneShots = null;
            }
        }
    }
}
