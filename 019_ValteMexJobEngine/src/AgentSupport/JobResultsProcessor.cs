/*
 * Forwards finished-job results and progress updates from an agent to the job engine that
 * scheduled each job, by sending plugin messages through a send delegate given at construction.
 * ProcessResults loads the scheduled jobs from the store and groups the finished jobs by their
 * recorded origin. It sends one ProcessFinishedJobs message per origin and waits for every reply.
 * Only when every reply succeeds and every origin lookup worked does it delete origin records of
 * jobs that are one-shot or missing from the store. ProcessProgress sends a single message for one
 * job without waiting for its reply.
 */
using System; 
using System.Collections.Generic; 
using System.Linq; 
using ValteMex.Agent.Plugin.Contract; 
using ValteMex.JobEngine.AgentSupport.MethodParameters; 
using ValteMex.JobEngine.Scheduling; 
using ValteMex.Logging; 
using System.Threading.Tasks; 
using ValteMex.Common; 
 
namespace ValteMex.JobEngine.AgentSupport
{
    using Contract = ValteMex.Agent.Plugin.Contract;

    public class JobResultsProcessor : IJobResultsProcessor
    {
        public bool CanProcessResults
        {
            // The constructor does not check the delegate for null, so a null delegate turns both
            // public methods into no-ops.
            get { return sendMessageDelegate != null; }
        }

        public bool ProcessResults(Uri notificationUri, FinishedJobInfo[] jobsToProcess, IScheduledJobStore store)
        {
            if (notificationUri == null) throw new ArgumentNullException("notificationUri");
            if (jobsToProcess == null) throw new ArgumentNullException("jobsToProcess");

            // Returning false makes the caller treat the results as not processed.
            if (!CanProcessResults)
                return false;

            // Loaded once because grouping reads each job's result TTL from it and cleanup reads
            // each job's one-shot flag.
            Dictionary<Guid, ScheduledJobInfo> scheduledJobs = LoadScheduledJobs(jobsToProcess, store);

            List<Task<Contract.Message>> responseTasks = new List<Task<Contract.Message>>();
            // Jobs whose origin lookup threw are left out of the messages, but the flag makes the
            // whole call return false.
            var jobsByOrigin = GetJobsByOrigin(jobsToProcess, scheduledJobs, out bool lookupFailed);
            foreach (var originJob in jobsByOrigin)
            {
                // Three jobs from two origins give two messages, one carrying two jobs and one
                // carrying one.
                var parameters = new ProcessFinishedJobsParameters(notificationUri, originJob.Value.ToArray());

                Contract.Message messageFromAgent = MessageHelper.CreatePluginMessage(originJob.Key, "ProcessFinishedJobs", parameters, DefaultMessageTimeout);
                log.DebugFormat("Sending message from agent to poller: {0}", messageFromAgent);

                // All messages are sent before any reply is awaited, so the requests run at the
                // same time.
                responseTasks.Add(sendMessageDelegate(messageFromAgent));
            }

            // With no origins to message, the task list is empty and waiting on it succeeds at
            // once, so the result is true unless a lookup failed.
            bool processResult = ValidateResponses(responseTasks) && !lookupFailed;

            if (processResult)
            {
                // On failure the origin records stay, so a later call can still route the same
                // results. Recurring jobs that are still stored keep their origin for later runs.
                RemoveObsoleteJobsOrigins(jobsToProcess, scheduledJobs);
            }

            return processResult;
        }

        private static Dictionary<Guid, ScheduledJobInfo> LoadScheduledJobs(FinishedJobInfo[] jobsToProcess, IScheduledJobStore store)
        {
            var scheduledJobs = new Dictionary<Guid, ScheduledJobInfo>();

            foreach (FinishedJobInfo job in jobsToProcess)
            {
                try
                {
                    // A repeated job id overwrites the same key. Jobs that are not found are left
                    // out. Any other exception from the store propagates out of ProcessResults.
                    scheduledJobs[job.ScheduledJobId] = store.FindJobByJobId(job.ScheduledJobId);
                }
                catch (JobNotFoundException)
                {
                }
            }
            return scheduledJobs;
        }

        private void RemoveObsoleteJobsOrigins(FinishedJobInfo[] jobsToProcess, Dictionary<Guid, ScheduledJobInfo> scheduledJobs)
        {
            foreach (FinishedJobInfo job in jobsToProcess)
            {
                ScheduledJobInfo scheduledJob;

                // A job that is no longer in the store will not run again, so its origin is no
                // longer needed.
                if (!scheduledJobs.TryGetValue(job.ScheduledJobId, out scheduledJob))
                {
                    scheduledJobOriginDal.RemoveJobOrigin(job.ScheduledJobId);
                }
                else if (scheduledJob.ScheduledJob.IsOneShot)
                {
                    scheduledJobOriginDal.RemoveJobOrigin(job.ScheduledJobId);
                }
            }
        }

        #region JobProgress

        public void ProcessProgress(Uri notificationUri, Guid jobId, string state, string progress)
        {
            if (notificationUri == null) throw new ArgumentNullException("notificationUri");
            if (!CanProcessResults)
                return;

            string jobOrigin = scheduledJobOriginDal.GetJobOrigin(jobId);
            // A job with no recorded origin is logged and nothing is sent.
            if (jobOrigin == null)
            {
                log.ErrorFormat("Agent job results processor does not know origin of job '{0}'. Unable to process job progress.", jobId);
                return;
            }

            var parameters = new ProcessJobProgressParameters(notificationUri, jobId, state, progress);
            Contract.Message messageFromAgent = MessageHelper.CreatePluginMessage(jobOrigin, "ProcessJobProgress", parameters, DefaultMessageTimeout);
            log.DebugFormat("Sending message from agent to poller: {0}", messageFromAgent);

            var responseDone = sendMessageDelegate(messageFromAgent);

            // The reply is not awaited. Send errors are only logged, and the method returns before
            // any reply arrives.
            responseDone.HandlePossibleErrors(ex => log.Error("Error sending ProcessProgress message.", ex));
        }

        #endregion JobProgress

        #region Process Results
        private bool ValidateResponses(List<Task<Contract.Message>> responseTasks)
        {
            try
            {
                // The wait covers all replies at once and allows twice the per-message timeout.
                // For example, a 30-second timeout gives 60000 ms.
                bool allMessagesReceived = Task.WaitAll(responseTasks.Cast<Task>().ToArray(), 2 * (int)DefaultMessageTimeout.TotalMilliseconds);
                bool allMessagesOk = true;
                if (allMessagesReceived)
                {
                    foreach (var response in responseTasks)
                    {
                        Contract.Message processResultResponse = response.Result;
                        // The status is compared as a string with the enum member's name.
                        if (processResultResponse.ResponseStatus != Contract.MessageResponseStatus.Success.ToString())
                        {
                            log.WarnFormat("ProcessResults message response failed: {0} - {1}", processResultResponse.ResponseStatus, processResultResponse.MessageData);
                            allMessagesOk = false;
                            // The data of a failed reply is not read.
                            continue;
                        }

                        // A successful reply carries a bool. The loop keeps going after a false
                        // value so that every failure is logged.
                        var processResult = MessageHelper.GetMessageData<bool>(processResultResponse);
                        if (!processResult)
                        {
                            log.Warn("Poller JobEngine responded with 'false' when processing results. Results are considered as not-processed");
                            allMessagesOk = false;
                        }
                    }
                }
                else
                {
                    log.Warn("Some messages from ProcessResults timed out and results were not delivered.");
                }

                return allMessagesReceived && allMessagesOk;
            }
            catch (AggregateException aex)
            {
                // A faulted send task makes the wait throw. Each inner exception is logged and
                // marked handled, so nothing is rethrown and the method returns false.
                aex.Handle(ex =>
                {
                    log.Error("Error sending ProcessResults messages.", ex);
                    return true;
                });
            }
            catch (Exception ex)
            {
                log.Error("Error sending ProcessResults messages.", ex);
            }
            return false;
        }

        private Dictionary<string, List<FinishedJobWithResultsTTL>> GetJobsByOrigin(FinishedJobInfo[] jobsToProcess, Dictionary<Guid, ScheduledJobInfo> scheduledJobs, out bool lookupFailed)
        {
            var jobsByOrigin = new Dictionary<string, List<FinishedJobWithResultsTTL>>();
            lookupFailed = false;

            foreach (FinishedJobInfo job in jobsToProcess)
            {
                try
                {
                    string jobOrigin = scheduledJobOriginDal.GetJobOrigin(job.ScheduledJobId);
                    if (jobOrigin != null)
                    {
                        List<FinishedJobWithResultsTTL> jobsForOrigin;
                        if (!jobsByOrigin.TryGetValue(jobOrigin, out jobsForOrigin))
                        {
                            jobsForOrigin = new List<FinishedJobWithResultsTTL>();
                            jobsByOrigin[jobOrigin] = jobsForOrigin;
                        }

                        // Used when the scheduled job was not found in the store.
                        TimeSpan resultTtl = TimeSpan.FromMinutes(5);   // default result TTL - 5 minutes
                        ScheduledJobInfo scheduledJob;
                        if (scheduledJobs.TryGetValue(job.ScheduledJobId, out scheduledJob))
                        {
                            resultTtl = scheduledJob.ScheduledJob.Job.ResultTTL;
                        }
                        jobsForOrigin.Add(new FinishedJobWithResultsTTL(job, resultTtl));
                    }
                    else
                    {
                        // An unknown origin skips the job but does not set the failure flag. The
                        // call can still succeed, and cleanup then removes that job's origin
                        // record if the job is one-shot or missing.
                        log.ErrorFormat("Agent job results processor does not know origin of job '{0}'. Unable to process job results.", job.Result.JobId);
                    }
                }
                catch (Exception ex)
                {
                    // The failure is recorded and the remaining jobs are still grouped.
                    log.ErrorFormat("Error processing finished job {0}. {1}", job.ScheduledJobId, ex);
                    lookupFailed = true;
                }
            }

            return jobsByOrigin;
        }

        #endregion Process Results

        #region Construction

        internal static IJobResultsProcessor ForAgent(AgentCommunicationHandler agentCommunicationHandler, IScheduledJobOriginDAL scheduledJobOriginDal, IAgentSupportSettings agentSupportSettings)
        {
            // Binds the handler's send-and-wait method as the send delegate.
            return new JobResultsProcessor(agentCommunicationHandler.SendMessageAndWaitForResponse, scheduledJobOriginDal, agentSupportSettings);
        }

        internal JobResultsProcessor(Func<Contract.Message, Task<Contract.Message>> sendMessageDelegate, IScheduledJobOriginDAL scheduledJobOriginDal, IAgentSupportSettings agentSupportSettings)
        {
            if (scheduledJobOriginDal == null) throw new ArgumentNullException("scheduledJobOriginDal");
            if (agentSupportSettings == null) throw new ArgumentNullException("agentSupportSettings");

            this.sendMessageDelegate = sendMessageDelegate;
            this.scheduledJobOriginDal = scheduledJobOriginDal;
            // The timeout is read once, so later changes to the settings do not affect this
            // instance.
            DefaultMessageTimeout = agentSupportSettings.AgentMessageTimeout;
        }

        #endregion Construction

        private readonly Func<Contract.Message, Task<Contract.Message>> sendMessageDelegate;
        private readonly IScheduledJobOriginDAL scheduledJobOriginDal;
        private readonly TimeSpan DefaultMessageTimeout;
        private static readonly Log log = new Log();
    }
}
