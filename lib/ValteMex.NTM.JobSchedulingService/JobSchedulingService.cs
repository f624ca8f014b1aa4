/*
 * Hosts the job engine router in this process and serves scheduling, status, progress and results
 * to clients as a single WCF instance taking concurrent calls. StartScheduler must run first: it
 * deploys the store, creates the results table, starts the router and publishes the instance as
 * Current, so the events listener can feed it progress and finished jobs. Progress lines and
 * statuses live only in memory, each guarded by a lock on its own dictionary. Results are written
 * as files under the MapfilesStorage folder and recorded through JobResultsDAL. Remote results are
 * read back through GetStreamedData.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Configuration;
using ValteMex.JobEngine;
using ValteMex.JobEngine.Data;
using ValteMex.JobEngine.Routing;
using ValteMex.JobEngine.Scheduling;
using ValteMex.Logging;
using ValteMex.NTM.Data.Models.Discovery;
using ValteMex.NTM.JobSchedulingService.Contract;
using ValteMex.NTM.JobSchedulingService.Contract.Enums;
using ValteMex.NTM.JobSchedulingService.Contract.Faults;

namespace ValteMex.NTM.JobSchedulingService
{
    /// <summary>
    /// The topology mapper's job service over the job engine running in this process. The jobs
    /// report to SchedulerEventsListenerService, which hands their progress and results on here.
    /// Each result is kept as a file under MapfilesStorage and handed out as the kind of result
    /// that the job's State names: Direct (the default), Local or Remote.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class JobSchedulingService : IJobSchedulingService, IStreamedDataService
    {
        private static readonly Log log = new Log();

        /// <summary>
        /// The stream a job writes its result to when the result is too big to come back with the
        /// job's notification.
        /// </summary>
        private const string ResultStreamName = "NTM.Job.result";

        private readonly JobResultsDAL jobResultsDal = new JobResultsDAL();
        private readonly JobsLogger jobsLogger = new JobsLogger();
        /// <summary>
        /// Progress lines per scheduled job, kept in arrival order. A client polls for new lines by
        /// passing the count it already holds; for example, 3 returns lines from the fourth on.
        /// </summary>
        private readonly Dictionary<Guid, List<string>> progressRecords = new Dictionary<Guid, List<string>>();
        /// <summary>
        /// Statuses this service has set since it started. They are not persisted, so after a
        /// restart the status falls back to the router's list of scheduled jobs.
        /// </summary>
        private readonly Dictionary<Guid, JobStatus> jobStatuses = new Dictionary<Guid, JobStatus>();
        private IJobRouterEngine router;

        /// <summary>
        /// The started service, which the events listener hands the notifications to.
        /// </summary>
        internal static JobSchedulingService Current { get; private set; }

        public void StartScheduler()
        {
            DeployStore();
            // The store must exist before the results table is created and before the router
            // starts.
            jobResultsDal.CreateTable();

            router = IoC.Container.Resolve<IJobRouterEngine>();
            router.Start(null);
            // Current is set only after the router has started.
            Current = this;
        }

        public void ShutdownScheduler()
        {
            // Current is cleared first, the reverse of the start order.
            Current = null;
            router.Shutdown();
            IoC.Container.Release(router);
        }

        #region IJobSchedulingService

        public Guid ScheduleJob(ScheduledJob job)
        {
            try
            {
                jobsLogger.LogJob(job);
                // Replaces any address the client set, so the job reports to the listener this
                // process hosts.
                job.NotificationAddress = NotificationAddress;
                Guid jobId = router.AddJob(job);
                SetJobStatus(jobId, JobStatus.Scheduled);
                return jobId;
            }
            catch (Exception ex)
            {
                log.Error("Job could not be scheduled", ex);
                // Failures reach the client as a typed NTMJobsFault that carries the exception's
                // details and message.
                throw CreateFault(ex);
            }
        }

        public IEnumerable<String> GetJobProgressRecords(Guid jobId, Int32 startingIndex)
        {
            lock (progressRecords)
            {
                List<string> records;
                if (!progressRecords.TryGetValue(jobId, out records))
                    return new string[0];
                // An index past the end returns an empty array. A negative index returns all
                // lines.
                return records.Skip(startingIndex).ToArray();
            }
        }

        /// <summary>
        /// A job this service has not heard of since its start is Scheduled while the engine
        /// still holds it.
        /// </summary>
        public JobStatus GetJobStatus(Guid jobId)
        {
            lock (jobStatuses)
            {
                JobStatus status;
                if (jobStatuses.TryGetValue(jobId, out status))
                    return status;
            }
            // The router is queried outside the lock. A job that the router does not list and that
            // this service has not tracked is Unknown.
            return router.EnumerateScheduledJobs().Any(n => n.Id == jobId) ? JobStatus.Scheduled : JobStatus.Unknown;
        }

        /// <summary>
        /// The latest result, or null when the job has none; cleanResults removes the job's older
        /// results.
        /// </summary>
        public ScheduledJobResultBase GetJobResult(Guid jobId, Boolean cleanResults)
        {
            try
            {
                // Results are ordered oldest first, so LastOrDefault gives the latest result, or
                // null when there is none.
                ScheduledJobResultBase result = GetResults(jobId).LastOrDefault();
                if (result != null && cleanResults)
                {
                    // Removal is strictly before the latest result's creation time, so the
                    // returned result and its file survive. For example, results at 10:00, 10:05
                    // and 10:10 leave only the 10:10 one.
                    DeleteFiles(jobResultsDal.RemoveJobResults(jobId, result.CreationDate));
                }
                return result;
            }
            catch (Exception ex)
            {
                log.Error(string.Format("Result of job {0} could not be read", jobId), ex);
                throw CreateFault(ex);
            }
        }

        public IEnumerable<ScheduledJobResultBase> GetAllJobResults(Guid jobId)
        {
            try
            {
                return GetResults(jobId);
            }
            catch (Exception ex)
            {
                log.Error(string.Format("Results of job {0} could not be read", jobId), ex);
                throw CreateFault(ex);
            }
        }

        public void CancelJob(Guid jobId)
        {
            router.CancelJob(jobId);
        }

        public void RemoveJobs(Guid[] jobIds)
        {
            try
            {
                // A router failure is logged but not rethrown, so the results and statuses of the
                // given jobs are still cleared.
                router.RemoveJobs(jobIds);
            }
            catch (Exception ex)
            {
                log.Error("Jobs could not be removed", ex);
            }

            foreach (Guid jobId in jobIds)
            {
                RemoveJobResults(jobId);
                lock (jobStatuses)
                {
                    jobStatuses.Remove(jobId);
                }
            }
        }

        public void RemoveJobResults(Guid jobId)
        {
            // DateTime.MaxValue as the cut-off removes every result row of the job, and then its
            // files.
            DeleteFiles(jobResultsDal.RemoveJobResults(jobId, DateTime.MaxValue));
            lock (progressRecords)
            {
                progressRecords.Remove(jobId);
            }
        }

        public void UpdateJob(Guid jobId, ScheduledJob job, Boolean executeImmediately)
        {
            try
            {
                job.NotificationAddress = NotificationAddress;
                router.UpdateJob(jobId, job, executeImmediately);
            }
            catch (InvalidScheduledJobException ex)
            {
                // Engine exceptions are mapped to their typed faults. Any other exception passes
                // through untranslated.
                throw new FaultException<InvalidScheduledJobFault>(new InvalidScheduledJobFault(), ex.Message);
            }
            catch (JobNotFoundException ex)
            {
                throw new FaultException<JobNotFoundFault>(new JobNotFoundFault(ex.JobID), ex.Message);
            }
        }

        public Guid CopyScheduledJob(Guid jobId)
        {
            ScheduledJobInfo jobInfo = router.EnumerateScheduledJobs().FirstOrDefault(n => n.Id == jobId);
            if (jobInfo == null)
                throw new JobNotFoundException(jobId);

            // The copy is added as a new job with its own id, and only its status is recorded. The
            // original's results and progress stay with the original.
            Guid copyId = router.AddJob(jobInfo.ScheduledJob);
            SetJobStatus(copyId, JobStatus.Scheduled);
            return copyId;
        }

        /// <summary>
        /// The discovered nodes become the job's latest result, a local file kept with the given
        /// password.
        /// </summary>
        public void AddLastHistoryRecord(Guid jobId, IEnumerable<DiscoveredNodeEntry> lstDiscoveredNodes, String password)
        {
            using (var stream = new MemoryStream())
            {
                // The nodes are serialized with DataContractSerializer as a list and saved as a
                // Local result. Only this path stores a password with a result.
                new DataContractSerializer(typeof(List<DiscoveredNodeEntry>)).WriteObject(stream, lstDiscoveredNodes.ToList());
                // Rewinds the stream so the copy into the result file starts at the first byte.
                stream.Position = 0;
                AddJobResult(jobId, ScheduledJobResultType.Local, stream, password);
            }
        }

        public String GetPublicKey()
        {
            return router.GetPublicKey();
        }

        #endregion

        /// <summary>
        /// Opens the file of one of the job's remote results.
        /// </summary>
        public Stream GetStreamedData(Guid jobId, string filePath)
        {
            // The path must match a remote result recorded for this job. Any other path gets
            // FileNotFoundException before the file is touched.
            if (!jobResultsDal.GetJobResults(jobId).OfType<ScheduledJobRemoteResult>().Any(n => n.FilePath == filePath))
                throw new FileNotFoundException(string.Format("Job {0} has no result {1}", jobId, filePath), filePath);

            // The caller owns the returned stream and must dispose it.
            return File.OpenRead(filePath);
        }

        internal void AddJobProgress(JobProgress progress)
        {
            lock (progressRecords)
            {
                List<string> records;
                if (!progressRecords.TryGetValue(progress.ScheduledJobId, out records))
                {
                    records = new List<string>();
                    progressRecords.Add(progress.ScheduledJobId, records);
                }
                records.Add(progress.Progress);
            }
            // Any progress report marks the job InProcess, overwriting Scheduled.
            SetJobStatus(progress.ScheduledJobId, JobStatus.InProcess);
        }

        /// <summary>
        /// A completed job keeps its output, read from the result stream when the engine kept it
        /// apart; any other end keeps a JobFailedResult with the engine's error.
        /// </summary>
        internal void AddJobResult(FinishedJobInfo finishedJob)
        {
            JobResult result = finishedJob.Result;
            ScheduledJobResultType resultType;
            // State holds the name of the result kind. A missing or unparsable State gives Direct.
            if (!Enum.TryParse(finishedJob.State, out resultType))
                resultType = ScheduledJobResultType.Direct;

            if (result.State != JobState.Complete)
            {
                using (var stream = new MemoryStream())
                {
                    // The stored message is the engine's error, or the state's name when the
                    // engine gave no error.
                    new DataContractSerializer(typeof(JobFailedResult)).WriteObject(stream, new JobFailedResult { ErrorMessage = result.Error ?? result.State.ToString() });
                    stream.Position = 0;
                    AddJobResult(finishedJob.ScheduledJobId, resultType, stream, null);
                }
                // Failed is set only after the failure result is saved, so a client that sees
                // Failed can already read the error.
                SetJobStatus(finishedJob.ScheduledJobId, JobStatus.Failed);
                return;
            }

            // A streamed output is copied out of the router's store. Otherwise the output came
            // inline, and a null output yields an empty file.
            if (result.IsResultStreamed)
            {
                using (Stream stream = router.GetJobResultStream(result.JobId, ResultStreamName))
                {
                    AddJobResult(finishedJob.ScheduledJobId, resultType, stream, null);
                }
                // The router's copy is deleted only after the stream has been copied and disposed.
                router.DeleteJobResult(result.JobId);
            }
            else
            {
                using (var stream = new MemoryStream(result.Output ?? new byte[0]))
                {
                    AddJobResult(finishedJob.ScheduledJobId, resultType, stream, null);
                }
            }
            // Completed is set after the result file and row exist, so a client that sees
            // Completed finds the result.
            SetJobStatus(finishedJob.ScheduledJobId, JobStatus.Completed);
        }

        private void AddJobResult(Guid jobId, ScheduledJobResultType resultType, Stream content, string password)
        {
            // The folder comes from the MapfilesStorage setting and is created if missing. Each
            // result gets a new GUID file name, so result files do not collide.
            string mapfilesStorage = ConfigurationManager.AppSettings["MapfilesStorage"];
            Directory.CreateDirectory(mapfilesStorage);
            string fileName = Path.Combine(mapfilesStorage, Guid.NewGuid().ToString());
            using (FileStream file = File.Create(fileName))
            {
                content.CopyTo(file);
            }
            // The creation time is UTC and taken after the file is written, so the row is added
            // only once the file exists.
            jobResultsDal.AddJobResult(jobId, resultType, fileName, password, DateTime.UtcNow);
        }

        private List<ScheduledJobResultBase> GetResults(Guid jobId)
        {
            List<ScheduledJobResultBase> results = jobResultsDal.GetJobResults(jobId);
            foreach (ScheduledJobRemoteResult result in results.OfType<ScheduledJobRemoteResult>())
            {
                // Endpoint is the address of this host's IStreamedDataService endpoint, read from
                // the current WCF call. GetResults therefore needs an operation context, and First
                // throws if the host has no such endpoint.
                result.Endpoint = OperationContext.Current.Host.Description.Endpoints
                    .First(n => n.Contract.ContractType == typeof(IStreamedDataService)).Address;
            }
            return results;
        }

        private void SetJobStatus(Guid jobId, JobStatus status)
        {
            lock (jobStatuses)
            {
                jobStatuses[jobId] = status;
            }
        }

        /// <summary>
        /// A file that is already gone is no error for File.Delete. Any other IO failure stops the
        /// loop and leaves the later files in place.
        /// </summary>
        private static void DeleteFiles(IEnumerable<string> fileNames)
        {
            foreach (string fileName in fileNames)
            {
                File.Delete(fileName);
            }
        }

        private static FaultException<NTMJobsFault> CreateFault(Exception ex)
        {
            var fault = new NTMJobsFault();
            fault.SetFaultDetails(ex);
            return new FaultException<NTMJobsFault>(fault, ex.Message);
        }

        /// <summary>
        /// The address of the events listener, as this process hosts it.
        /// </summary>
        private static string NotificationAddress
        {
            get
            {
                var services = (ServicesSection)ConfigurationManager.GetSection("system.serviceModel/services");
                // Takes the first endpoint configured for SchedulerEventsListenerService in this
                // process's config, read anew on each call.
                return services.Services[typeof(SchedulerEventsListenerService).FullName].Endpoints[0].Address.ToString();
            }
        }

        /// <summary>
        /// A missing store is deployed from the empty copy shipped in the service's Data folder.
        /// </summary>
        private static void DeployStore()
        {
            // An existing store is left as it is. Only a missing one is copied from the Data
            // folder under the application base and restored to empty.
            string storePath = SQLiteHelper.GetPathToDbFile();
            if (File.Exists(storePath))
                return;

            log.InfoFormat("Deploying job engine store {0}", storePath);
            SQLiteHelper.CopyEmptyDatabaseFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data"), Path.GetDirectoryName(storePath));
            SQLiteHelper.RestoreEmptyDatabase();
        }
    }
}
