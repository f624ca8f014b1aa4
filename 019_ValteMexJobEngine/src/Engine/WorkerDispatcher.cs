/*
 * Places active jobs on worker processes and cancels them there. Dispatch asks the process manager
 * for a worker suited to the job description, submits the job, records the chosen worker's id on
 * the snapshot and then asks the monitor to track the job. Cancel later reads that id to reach the
 * same worker. A failure that ends a dispatch is reported through the DispatchError event instead
 * of being thrown. The snapshot is locked whenever its WorkerId is read or written, so the two
 * methods can run on different threads.
 */
using System;
using System.Globalization;
using System.Threading;
using System.ServiceModel;
using System.Security;
using ValteMex.JobEngine.Engine;
using ValteMex.JobEngine.WorkerProcess;
using ValteMex.JobEngine.Streaming;
using ValteMex.JobEngine.WCFUtils;
using ValteMex.Logging;
using log4net;

namespace ValteMex.JobEngine.Engine
{
  internal class WorkerDispatcher : IWorkerDispatcher
  {
    static readonly Log log = new Log();
    /// <summary>
    /// Limit shared by both retry paths in Dispatch. A failure retries while the counter is at most
    /// 100, so a dispatch makes up to 102 attempts before it reports an error.
    /// </summary>
    const int MaxRetryCount = 100;
    /// <summary>
    /// Pause used only when no worker is free. Communication failures on submit retry at once.
    /// </summary>
    static TimeSpan retrySleepLength = TimeSpan.FromMilliseconds(50);

    IWorkerProcessManager manager;
    IWorkerMonitor monitor;

    public event EventHandler<DispatchErrorEventArgs> DispatchError;

    public WorkerDispatcher(IWorkerMonitor monitor, IWorkerProcessManager manager)
    {
      if (monitor == null)
        throw new ArgumentNullException("monitor");
      if (manager == null)
        throw new ArgumentNullException("manager");

      this.monitor = monitor;
      this.manager = manager;
    }

    public void Cancel(ActiveJobSnapshot activeJob)
    {
      if (activeJob == null)
        throw new ArgumentNullException("activeJob");

      Guid workerId;
      lock (activeJob)
      {
        workerId = activeJob.WorkerId;
      }
      // Guid.Empty means the job has not yet been placed on a worker, so there is nothing to
      // cancel.
      if (workerId != Guid.Empty)
      {
        IWorkerProcess worker = this.manager[workerId];
   
        worker.CancelJob(activeJob.JobId);
      }
    }

    public void Dispatch(ActiveJobSnapshot activeJob)
    {
      if (activeJob == null)
        throw new ArgumentNullException("activeJob");

      // One counter covers both a missing worker and a failed submit, so mixed failures count
      // against the same limit.
      int retryCount = 0;
      while (true)
      {
        IWorkerProcess workerProcess;
        try
        {
          workerProcess = manager.FindWorkerProcess(activeJob.JobDescription);
        }
        catch (WorkerNotAvailableException wnae)
        {
          // Example: the first failure sees retryCount 0 and retries. The failure that sees 101
          // raises the error and ends the dispatch.
          if (retryCount > MaxRetryCount)
          {
            log.Error("No worker process available after retry", wnae);
            RaiseDispatchErrorEvent(new DispatchErrorEventArgs(activeJob, wnae));
            return;
          } else
          {
            if(log.IsDebugEnabled)
              log.Debug("No worker process available. Wait and retry.");
            retryCount++;
            Thread.Sleep(retrySleepLength);
            continue;
          }
        }
        catch (System.Net.WebException wex)
        {
          // A web error, a missing plug-in or any other error while finding a worker ends the
          // dispatch at once without retry. Only the last of these is logged here.
          RaiseDispatchErrorEvent(new DispatchErrorEventArgs(activeJob, wex));
          return;
        }
        catch (MissingPluginException mpe)
        {
          RaiseDispatchErrorEvent(new DispatchErrorEventArgs(activeJob, mpe));

          return;
        }
        catch (Exception e)
        {
          log.Error("WorkerProcess failed to start", e);
          RaiseDispatchErrorEvent(new DispatchErrorEventArgs(activeJob, e));
          return;
        }
        try
        {
          workerProcess.SubmitJob(activeJob.JobId, activeJob.JobDescription, activeJob.JobExecutionInfo);
          // The worker id is stored only after SubmitJob returns, so a failed submit leaves the
          // snapshot unassigned and Cancel skips it.
          lock (activeJob)
          {
            activeJob.WorkerId = workerProcess.Id;
          }
          this.monitor.StartTrackingJob(activeJob.JobId);
        }
        catch (JobEngineCommunicationException jece)
        {
          if (retryCount > MaxRetryCount)
          {
            log.Error("Communication error with the worker process after retry", jece);
            RaiseDispatchErrorEvent(new DispatchErrorEventArgs(activeJob, jece));
            return;
          }
          log.Error("Communication error with the worker process. Retrying.", jece);
          // A communication failure restarts the loop and counts towards MaxRetryCount.
          retryCount++;
          continue;
        }
        catch (MissingPluginException mpe)
        {
					// A missing plug-in at submit is logged and reported, then control falls
					// through to the break. The job is not retried, and the monitor does not track
					// it.
					var msg = string.Format(CultureInfo.InvariantCulture, "Submit job to {0} failed", workerProcess.Id);
          log.Error(msg, mpe);
          RaiseDispatchErrorEvent(new DispatchErrorEventArgs(activeJob, mpe));
        }
        break;
      }
    }
    /// <summary>
    /// Handlers run synchronously on the dispatching thread. With no subscribers the error is
    /// dropped, apart from any logging done before the call.
    /// </summary>
    private void RaiseDispatchErrorEvent(DispatchErrorEventArgs e)
    {
      if (DispatchError != null)
      {
        DispatchError(this, e);
      }
    }

  }
}
