/*
 * Base for worker proxies that removes a worker's shadow-copy cache directory, whose location
 * depends on the subclass's WorkerIdentifier. Deletion is tried up to five times with 200 ms
 * pauses between tries. If the last try still fails, the error is logged and the path goes to
 * CallbackOnErrorClearShadowCopy, when it is set.
 */
using System;
using System.IO;
using System.Threading;
using ValteMex.Logging;
using ValteMex.JobEngine.IO;

namespace ValteMex.JobEngine.Engine
{
    internal abstract class WorkerProcessProxyBase
    {
        public Action<string> CallbackOnErrorClearShadowCopy { get; set; }
        protected abstract string WorkerIdentifier { get; }
        protected abstract Log Log { get; }

        protected void ClearShadowCopyCache()
        {
            var shadowCacheDir = WellKnownLocations.GetWorkerShadowCopyCache(WorkerIdentifier);

            // i is incremented in the condition, so the body runs with i from 1 to 5, and the
            // sleep is skipped only before the first try.
            for (int i = 0; i++ < 5; )
            {
                if (i > 1)
                    Thread.Sleep(200);

                try
                {
                    if (Directory.Exists(shadowCacheDir))
                    {
                        Directory.Delete(shadowCacheDir, true);
                    }
                    // A directory that doesn't exist counts as success and also ends the loop.
                    break;
                }
                catch (UnauthorizedAccessException ex)
                {
                    // Failures before the fifth try are silent and simply retry; access errors log
                    // at debug level and all other errors at warn level.
                    if (i == 5)
                    {
                        Log.Debug(string.Format("Could not delete {0}. Will continue trying in background.", shadowCacheDir), ex);
                        if (CallbackOnErrorClearShadowCopy != null) CallbackOnErrorClearShadowCopy(shadowCacheDir);
                    }
                }
                catch (Exception ex)
                {
                    if (i == 5)
                    {
                        Log.WarnFormat(string.Format("Could not delete {0}. Will continue trying in background.", shadowCacheDir), ex);
                        if (CallbackOnErrorClearShadowCopy != null) CallbackOnErrorClearShadowCopy(shadowCacheDir);
                    }
                }
            }
        }
    }
}
