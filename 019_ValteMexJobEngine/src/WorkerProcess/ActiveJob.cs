/*
 * Holds the worker-side state of one job and moves it through its life cycle: Starting, then
 * Submit to Submitted, Run to Running, and an end in Complete, Failed or Canceled, with Canceling
 * between Running and Canceled. Each transition locks the instance and records its time in UTC.
 * MakeJobResult turns the current state into a JobResult for reporting, handing out pending
 * progress at most once and reading stored result content for finished jobs.
 */
using System;
using System.Linq;
using System.Text;
using ValteMex.Logging;
using System.Globalization;

namespace ValteMex.JobEngine.WorkerProcess
{
    class ActiveJob : ActiveJobBase
    {
        static readonly Log log = new Log();

        private Exception error;
        /// <summary>
        /// Within this class the state changes only through Submit, Run, Cancel, Fail and Finish,
        /// each under a lock on this instance.
        /// </summary>
        private JobState jobState = JobState.Starting;
        private IInternalJob job;
        private DateTime submitTime;
        private DateTime startTime;
        private DateTime cancelingTime;
        private DateTime endTime;
        /// <summary>
        /// Latest progress text not yet reported; MakeJobResult clears it once read.
        /// </summary>
        private string progress;
        private bool terminationRequested;

        public ActiveJob(Guid jobId, JobDescription jobDescription, JobExecutionInfo jobExecutionInfo)
            : base(jobId, jobDescription, jobExecutionInfo)
        {
        }

        public Exception Error
        {
            get { return error; }
            set { error = value; }
        }

        public string Progress
        {
            get 
            {
                lock (this)
                {
                    return progress;
                }
            }
            set 
            {
                lock (this)
                {
                    this.progress = value;
                }
            }
        }

        public JobState State
        {
            get { return jobState; }
        }

        public void Cancel()
        {
            lock (this)
            {
                // Cancel on a Complete, Failed or Canceled job is ignored.
                if (jobState == JobState.Complete ||
                    jobState == JobState.Failed ||
                    jobState == JobState.Canceled)
                {
                    log.Debug("Cancel does nothing, already in a terminal state");
                    return;
                }

                // A Running job only moves to Canceling and records when that began; any other
                // non-terminal state, Canceling included, goes straight to Canceled with its end
                // time set.
                if (jobState == JobState.Running)
                {
                    jobState = JobState.Canceling;
                    cancelingTime = DateTime.UtcNow;
                }
                else
                {
                    jobState = JobState.Canceled;
                    endTime = DateTime.UtcNow;
                }
            }
        }

        public void Run()
        {
            lock (this)
            {
                // Run must follow Submit; calling it in any other state, even Running, throws.
                if (jobState != JobState.Submitted)
                {
                    throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "Cannot submit a job in {0} state", jobState));
                }
                this.jobState = JobState.Running;
                this.startTime = DateTime.UtcNow;
            }
        }

        public void Fail(Exception e)
        {
            lock (this)
            {
                // Failing a job that already ended keeps its first outcome and error; a Running or
                // Canceling job can still fail.
                if (jobState == JobState.Complete ||
                    jobState == JobState.Failed ||
                    jobState == JobState.Canceled)
                {
                    log.Debug("Fail does nothing, already in a terminal state");
                    return;
                }
                this.jobState = JobState.Failed;
                this.endTime = DateTime.UtcNow;
                this.error = e;
            }
        }

        public void Submit()
        {
            lock (this)
            {
                // Submit is only valid once, straight from Starting.
                if (jobState != JobState.Starting)
                {
                    throw new InvalidOperationException(string.Format("Cannot submit a job in {0} state", jobState));
                }
                this.jobState = JobState.Submitted;
                this.submitTime = DateTime.UtcNow;
            }
        }

        public void Finish()
        {
            lock (this)
            {
                // Finish keeps a Failed or Canceled outcome, but completes a job from any other
                // state, including Canceling, which then ends as Complete rather than Canceled; a
                // second Finish on a completed job sets the end time again.
                if (jobState == JobState.Failed ||
                    jobState == JobState.Canceled)
                {
                    log.Debug("Finish does nothing, already in a terminal state");
                    return;
                }
                this.jobState = JobState.Complete;
                this.endTime = DateTime.UtcNow;
            }
        }

        public DateTime SubmitTime
        {
            get { return submitTime; }
        }

        public DateTime StartTime
        {
            get { return startTime; }
        }

        public DateTime EndTime
        {
            get { return endTime; }
        }

        public DateTime CancelingTime
        {
            get { return cancelingTime; }
        }

        /// <summary>
        /// The allowed run time comes from the job description's Timeout.
        /// </summary>
        public TimeSpan MaxRunTime
        {
            get { return this.JobDescription.Timeout; }
        }

        public JobResult MakeJobResult(IResultStore store)
        {
            // Get this once
            JobState state;
            // Reading the state once under the lock makes the switch act on one consistent value
            // even if another thread changes it meanwhile.
            lock (this)
            {
                state = this.State;
            }
            switch(state)
            {
                case JobState.Starting:
                case JobState.Submitted:
                case JobState.Canceling:
                    return new JobResult(JobId, state);
                case JobState.Running:
                    JobResult result = new JobResult(JobId, state);
                    String prog;
                    // Reading and clearing progress under one lock puts each progress string into
                    // at most one result; a Running result with no new progress carries no
                    // progress content.
                    lock (this)
                    {
                        prog = progress;
                        progress = null; // we go the progress, prevent it from getting sent again
                    }
                    if (prog != null)
                    {
                        result.Progress = prog;
                        result.ResultContent = ResultContent.Progress;
                    }
                    return result;
                case JobState.Failed:
                    return new JobResult(JobId, state, GetErrorMessage());
                case JobState.Complete:
                case JobState.Canceled:
                     // Finished and canceled jobs read their result bytes from the store; when the
                     // store has none, the result is built with the boolean flag set instead of
                     // content.
                     byte[] jobResultContent = store.GetJobResult(JobId);
                     if (jobResultContent == null)
                     {
                         return new JobResult(JobId, state, true);
                     }
                     return new JobResult(JobId, state, jobResultContent);
                default:
                    throw new InvalidOperationException("Unsupported job state");
            }
        }

        /// <summary>
        /// Joins the exception's ToString and its stack trace, each on its own line.
        /// </summary>
        private string GetErrorMessage()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(error.ToString());
            sb.AppendLine(error.StackTrace);
            return sb.ToString();
        }

        public IInternalJob Job
        {
            get { return job; }
            set { job = value; }
        }

        public bool SupportsAsync
        {
            get
            {
                // True when the wrapped job implements the asynchronous job interface.
                return this.Job is IInternalAsyncJob;
            }
        }

        public bool TerminationRequested
        {
            get { return terminationRequested; }
            set { terminationRequested = value; }
        }
    }
}
