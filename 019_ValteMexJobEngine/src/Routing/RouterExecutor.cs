/*
 * Adapts one job-router proxy to the job scheduler interfaces, turning each scheduler call into a
 * single proxy call plus optional success callbacks. Every public operation runs through one of
 * two paths. Execute makes a blocking proxy call. ExecuteAsync uses the proxy's async interface
 * when the constructor found one; otherwise it runs the sync path and wraps the outcome in an
 * already finished task. Each of these paths disposes the shared proxy once the operation ends,
 * whether it succeeded or failed. Job-not-found failures on update are turned into a new
 * JobNotFoundException carrying the requested job id.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Threading.Tasks;
using System.Xml;
using ValteMex.JobEngine.Scheduling;

namespace ValteMex.JobEngine.Routing
{
    /// <summary>
    /// Operations with no async variant, such as execution engine and policy management, have only
    /// blocking entry points and always run through Execute.
    /// </summary>
    internal class RouterExecutor : IRouterExecutor, IJobScheduler, IJobSchedulerAsyncInternal
    {
        /// <summary>
        /// Async support is detected once: asyncProxy is the same proxy object viewed through
        /// IJobSchedulerAsyncInternal, or null, in which case isAsync is false and every Async
        /// method below takes the sync fallback.
        /// </summary>
        public RouterExecutor(IJobExecutionRouterProxy proxy)
        {
            this.proxy = proxy;
            asyncProxy = proxy as IJobSchedulerAsyncInternal;
            isAsync = asyncProxy != null;
        }

        #region Add jobs

        public Guid AddJob(ScheduledJob jobConfiguration)
        {
            return AddJob(jobConfiguration, null);
        }

        /// <summary>
        /// afterAddAction receives the id the proxy returned and runs only if the add call returned
        /// normally; if the proxy throws, the callback is skipped and the exception reaches the
        /// caller after the proxy is disposed.
        /// </summary>
        public Guid AddJob(ScheduledJob jobConfiguration, Action<Guid> afterAddAction)
        {
            return Execute(() => AddJobSyncInternal(jobConfiguration, afterAddAction));
        }

        public Task<Guid> AddJobAsync(ScheduledJob jobConfiguration)
        {
            return AddJobAsync(jobConfiguration, null);
        }

        public Task<Guid> AddJobAsync(ScheduledJob jobConfiguration, Action<Guid> afterAddAction)
        {
            // The first lambda is used when the proxy supports async calls and the second when it
            // does not; both run the same callback on success.
            return ExecuteAsync(() => AddJobAsyncInternal(jobConfiguration, afterAddAction), () => AddJobSyncInternal(jobConfiguration, afterAddAction)
            );
        }

        private Guid AddJobSyncInternal(ScheduledJob jobConfiguration, Action<Guid> afterAddAction)
        {
            var result = proxy.AddJob(jobConfiguration);

            afterAddAction?.Invoke(result);
            return result;
        }
        
        /// <summary>
        /// The continuation is attached only when a callback is given. It checks the finished
        /// task's state itself, so a faulted or canceled add never invokes the callback, and Result
        /// is read only after that check.
        /// </summary>
        private Task<Guid> AddJobAsyncInternal(ScheduledJob jobConfiguration, Action<Guid> afterAddAction)
        {
            Task<Guid> task = asyncProxy.AddJobAsync(jobConfiguration);
            if (afterAddAction != null)
            {
                task = task.ContinueWithErrorPropagation(finishedTask =>
                {
                    if (!finishedTask.IsFaulted && !finishedTask.IsCanceled)
                    {
                        afterAddAction(finishedTask.Result);
                    }
                });
            }
            return task;
        }

        #endregion

        #region Remove jobs

        public void RemoveJob(Guid jobId)
        {
            RemoveJob(jobId, null);
        }

        public void RemoveJob(Guid jobId, Action afterRemoveAction)
        {
            Execute(() => RemoveJobSyncInternal(jobId, afterRemoveAction));
        }

        public Task RemoveJobAsync(Guid jobId)
        {
            return RemoveJobAsync(jobId, null);
        }

        public Task RemoveJobAsync(Guid jobId, Action afterRemoveAction)
        {
            return ExecuteAsync(() => RemoveJobAsyncInternal(jobId, afterRemoveAction), () => RemoveJobSyncInternal(jobId, afterRemoveAction)
            );
        }

        private void RemoveJobSyncInternal(Guid jobId, Action afterRemoveAction)
        {
            proxy.RemoveJob(jobId);

            // Reached only when RemoveJob returned without throwing.
            afterRemoveAction?.Invoke();
        }
        
        /// <summary>
        /// Same pattern as AddJobAsyncInternal, but with no result to pass to the callback.
        /// </summary>
        private Task RemoveJobAsyncInternal(Guid jobId, Action afterRemoveAction)
        {
            Task task = asyncProxy.RemoveJobAsync(jobId);
            if (afterRemoveAction != null)
            {
                task = task.ContinueWithErrorPropagation(finishedTask =>
                {
                    if (!finishedTask.IsFaulted && !finishedTask.IsCanceled)
                    {
                        afterRemoveAction();
                    }
                });
            }
            return task;
        }

        #region Remove multiple jobs

        public void RemoveJobs(Guid[] jobIds)
        {
            RemoveJobs(jobIds, null);
        }

        /// <summary>
        /// afterRemoveAction is called once for each id whose removal succeeded, with that id.
        /// </summary>
        public void RemoveJobs(Guid[] jobIds, Action<Guid> afterRemoveAction)
        {
            Execute(() => RemoveJobsSyncInternal(jobIds, afterRemoveAction));
        }
        public Task RemoveJobsAsync(Guid[] jobIds)
        {
            return RemoveJobsAsync(jobIds, null);
        }

        public Task RemoveJobsAsync(Guid[] jobIds, Action<Guid> afterRemoveAction)
        {
            return ExecuteAsync(() => RemoveJobsAsyncInternal(jobIds, afterRemoveAction), () => RemoveJobsSyncInternal(jobIds, afterRemoveAction)
            );
        }
        
        /// <summary>
        /// Removes ids one at a time in array order, calling the callback after each removal. The
        /// first failing removal ends the loop, so later ids are never attempted while earlier
        /// callbacks have already run. An empty array makes no proxy calls.
        /// </summary>
        private void RemoveJobsSyncInternal(Guid[] jobIds, Action<Guid> afterRemoveAction)
        {
            foreach (var jobId in jobIds)
            {
                proxy.RemoveJob(jobId);

                afterRemoveAction?.Invoke(jobId);
            }
        }
        
        /// <summary>
        /// Starts every removal before any of them completes, then joins them into one task.
        /// Example: three ids start three RemoveJobAsync calls, and the returned task finishes only
        /// after all three are done. With an empty array, Task.Factory.ContinueWhenAll throws
        /// ArgumentException, which WrapAsyncActionInTask turns into a faulted task.
        /// </summary>
        private Task RemoveJobsAsyncInternal(Guid[] jobIds, Action<Guid> afterRemoveAction)
        {
            List<Task> tasks = new List<Task>(jobIds.Length);

            foreach (var jobId in jobIds)
            {
                // Per-iteration copy captured by the callback, so each continuation reports its
                // own id.
                var localJobId = jobId;
                Task task = asyncProxy.RemoveJobAsync(jobId);
                if (afterRemoveAction != null)
                {
                    // The continuation replaces the stored task, so the combined task below finishes
                    // only after these callbacks have run, and their faults are observed.
                    task = task.ContinueWithErrorPropagation(finishedTask =>
                    {
                        if (!finishedTask.IsFaulted && !finishedTask.IsCanceled)
                        {
                            afterRemoveAction(localJobId);
                        }
                    });
                }
                tasks.Add(task);
            }

            var taskCompletionSource = new TaskCompletionSource<object>();
            // FinishOperation for arrays disposes the proxy and then hands the whole array of
            // finished tasks to Finish to settle the returned task.
            Task.Factory.ContinueWhenAll(tasks.ToArray(), finishedTasks => FinishOperation(finishedTasks, taskCompletionSource));
            return taskCompletionSource.Task;
        }

        #endregion

        #endregion

        #region Update job

        public void UpdateJob(Guid jobId, ScheduledJob job, bool executeImmediately)
        {
            UpdateJob(jobId, job, executeImmediately, null, null);
        }

        public void UpdateJob(Guid jobId, ScheduledJob job, bool executeImmediately, Action afterUpdateAction, Action failedUpdateAction)
        {
            Execute(() => UpdateJobSyncInternal(jobId, job, executeImmediately, afterUpdateAction, failedUpdateAction)
            );
        }

        public Task UpdateJobAsync(Guid jobId, ScheduledJob job, bool executeImmediately)
        {
            return UpdateJobAsync(jobId, job, executeImmediately, null, null);
        }

        /// <summary>
        /// failedUpdateAction returns a Task here so that the async path can wait for it. For the
        /// sync fallback it is adapted to an Action that calls it and does not wait on the returned
        /// task.
        /// </summary>
        public Task UpdateJobAsync(Guid jobId, ScheduledJob job, bool executeImmediately, Action afterUpdateAction, Func<Task> failedUpdateAction)
        {
            return ExecuteAsync(() => UpdateJobAsyncInternal(jobId, job, executeImmediately, afterUpdateAction, failedUpdateAction), () => UpdateJobSyncInternal(jobId, job, executeImmediately, afterUpdateAction, failedUpdateAction == null ? (Action)null : () => failedUpdateAction())
            );
        }

        /// <summary>
        /// The update and its success callback share one try block, so a not-found error from
        /// either one is caught. Both the local JobNotFoundException and its WCF fault wrapper
        /// count as not found. Any other exception passes through unchanged and skips the failure
        /// callback.
        /// </summary>
        private void UpdateJobSyncInternal(Guid jobId, ScheduledJob job, bool executeImmediately, Action afterUpdateAction, Action failedUpdateAction)
        {
            bool jobNotFound = false;
            try
            {
                proxy.UpdateJob(jobId, job, executeImmediately);
                
                afterUpdateAction?.Invoke();
            }
            catch (JobNotFoundException)
            {
                jobNotFound = true;
            }
            catch (FaultException<JobNotFoundException>)
            {
                jobNotFound = true;
            }

            // Handled after the try, so the failure callback and the new exception run outside the
            // catch blocks. If the callback throws, its exception reaches the caller instead of
            // JobNotFoundException.
            if (jobNotFound)
            {
                failedUpdateAction?.Invoke();
                throw new JobNotFoundException(jobId);
            }
        }
        
        private Task UpdateJobAsyncInternal(Guid jobId, ScheduledJob job, bool executeImmediately, Action afterUpdateAction, Func<Task> failedUpdateAction)
        {
            // Unlike the other async wrappers, the continuation is attached even without
            // callbacks, because not-found translation must still happen.
            Task task = asyncProxy.UpdateJobAsync(jobId, job, executeImmediately);
            task = task.ContinueWithErrorPropagation(finishedTask => ProcessFinishedUpdateJobTask(finishedTask, jobId, afterUpdateAction, failedUpdateAction)
            );
            return task;
        }
        
        /// <summary>
        /// Dispatches on the finished state: a fault goes to the failure handler with the first
        /// inner exception of the AggregateException, and a completed task goes to the success
        /// callback.
        /// </summary>
        private void ProcessFinishedUpdateJobTask(Task finishedTask, Guid jobId, Action afterUpdateAction, Func<Task> failedUpdateAction)
        {
            if (finishedTask.IsFaulted)
            {
                ProcessFailedUpdateJobTask(finishedTask.Exception.InnerException, jobId, failedUpdateAction);
            }
            else if (finishedTask.IsCompleted)
            {
                ProcessSuccessfulUpdateJobTask(afterUpdateAction);
            }
        }

        private static void ProcessSuccessfulUpdateJobTask(Action afterUpdateAction)
        {
            afterUpdateAction?.Invoke();
        }

        /// <summary>
        /// Only not-found errors are handled here; for any other exception the method returns
        /// without throwing. For not found, the failure task is awaited, and then
        /// JobNotFoundException(jobId) is thrown, unless the failure task itself faulted, in which
        /// case its unwrapped inner exception is thrown instead.
        /// </summary>
        private static void ProcessFailedUpdateJobTask(Exception exception, Guid jobId, Func<Task> failedUpdateAction)
        {
            if (exception is JobNotFoundException || exception is FaultException<JobNotFoundException>)
            {
                if (failedUpdateAction != null)
                {
                    try
                    {
                        Task task = failedUpdateAction();
                        // Blocks the continuation's thread until the failure action finishes, so
                        // the not-found exception is raised only after it.
                        task.Wait();
                    }
                    catch (AggregateException e)
                    {
                        throw e.InnerException;
                    }
                }

                throw new JobNotFoundException(jobId);
            }
        }

        #endregion

        #region Clear

        public void Clear(string productNamespace)
        {
            Execute(() => ClearSyncInternal(productNamespace)
            );
        }

        public Task ClearAsync(string productNamespace)
        {
            return ExecuteAsync(() => ClearAsyncInternal(productNamespace), () => ClearSyncInternal(productNamespace)
            );
        }

        private void ClearSyncInternal(string productNamespace)
        {
            proxy.Clear(productNamespace);
        }
        
        private Task ClearAsyncInternal(string productNamespace)
        {
            return asyncProxy.ClearAsync(productNamespace);
        }

        #endregion

        #region Get public key

        public string GetPublicKey()
        {
            return Execute(()=> GetPublicKeySyncInternal());
        }

        public Task<string> GetPublicKeyAsync()
        {
            // Method groups can be passed directly because neither internal method takes
            // arguments.
            return ExecuteAsync(GetPublicKeyAsyncInternal,GetPublicKeySyncInternal);
        }

        private string GetPublicKeySyncInternal()
        {
            return proxy.GetPublicKey();
        }
        
        private Task<string> GetPublicKeyAsyncInternal()
        {
            return asyncProxy.GetPublicKeyAsync();
        }

        #endregion

        #region Enumerate

        public ScheduledJobInfo[] EnumerateScheduledJobs()
        {
            return Execute(()=> EnumerateScheduledJobsSyncInternal());
        }

        public Task<ScheduledJobInfo[]> EnumerateScheduledJobsAsync()
        {
            return ExecuteAsync(EnumerateScheduledJobsAsyncInternal,EnumerateScheduledJobsSyncInternal);
        }

        private ScheduledJobInfo[] EnumerateScheduledJobsSyncInternal()
        {
            return proxy.EnumerateScheduledJobs();
        }
        
        private Task<ScheduledJobInfo[]> EnumerateScheduledJobsAsyncInternal()
        {
            return asyncProxy.EnumerateScheduledJobsAsync();
        }

        #endregion

        #region Manage execution engines

        public void AddExecutionEngine(Uri executionEngineUri, bool enabled)
        {
            Execute(() => AddExecutionEngineSyncInternal(executionEngineUri, enabled)
                );
        }
        
        private void AddExecutionEngineSyncInternal(Uri executionEngineUri, bool enabled)
        {
            proxy.AddExecutionEngine(executionEngineUri, enabled);
        }

        public void RemoveExecutionEngine(Uri executionEngineUri)
        {
            Execute(() => RemoveExecutionEngineSyncInternal(executionEngineUri)
                );
        }
        
        private void RemoveExecutionEngineSyncInternal(Uri executionEngineUri)
        {
            proxy.RemoveExecutionEngine(executionEngineUri);
        }

        // Keep items as IList. WCF requires argument type to be IList instead of ICollection or List
        public IList<ExecutionEngineInfo> EnumerateExecutionEngines()
        {
            return Execute(() => EnumerateExecutionEnginesSyncInternal()
            );
        }
        
        private IList<ExecutionEngineInfo> EnumerateExecutionEnginesSyncInternal()
        {
            return proxy.EnumerateExecutionEngines();
        }

        public void SuspendExecutionEngine(Uri executionEngineUri)
        {
            Execute(() => SuspendExecutionEngineSyncInternal(executionEngineUri)
                );
        }
        
        private void SuspendExecutionEngineSyncInternal(Uri executionEngineUri)
        {
            proxy.SuspendExecutionEngine(executionEngineUri);
        }

        public void ResumeExecutionEngine(Uri executionEngineUri)
        {
            Execute(() => ResumeExecutionEngineSyncInternal(executionEngineUri)
                );
        }
        
        private void ResumeExecutionEngineSyncInternal(Uri executionEngineUri)
        {
            proxy.ResumeExecutionEngine(executionEngineUri);
        }

        public bool ExecutionEngineExists(Uri executionEngineUri)
        {
            return Execute(() => ExecutionEngineExistsSyncInternal(executionEngineUri)
            );
        }
        
        private bool ExecutionEngineExistsSyncInternal(Uri executionEngineUri)
        {
            return proxy.ExecutionEngineExists(executionEngineUri);
        }
        
        #endregion

        #region Managing policies

        public void AddPolicy(XmlElement policy)
        {
            Execute(() => AddPolicySyncInternal(policy)
                );
        }
        
        private void AddPolicySyncInternal(XmlElement policy)
        {
            proxy.AddPolicy(policy);
        }
        
        public void RemovePolicy(string policyId)
        {
            Execute(() => RemovePolicySyncInternal(policyId)
                );
        }
        
        private void RemovePolicySyncInternal(string policyId)
        {
            proxy.RemovePolicy(policyId);
        }

        public void UpdatePolicy(XmlElement policy)
        {
            Execute(() => UpdatePolicySyncInternal(policy)
                );
        }
        
        private void UpdatePolicySyncInternal(XmlElement policy)
        {
            proxy.UpdatePolicy(policy);
        }

        public IList<XmlElement> EnumeratePolicies()
        {
            return Execute(() => EnumeratePoliciesSyncInternal()
            );
        }
        
        private IList<XmlElement> EnumeratePoliciesSyncInternal()
        {
            return proxy.EnumeratePolicies();
        }

        public bool PolicyExists(string policyId)
        {
            return Execute(() => PolicyExistsSyncInternal(policyId)
            );
        }
        
        private bool PolicyExistsSyncInternal(string policyId)
        {
            return proxy.PolicyExists(policyId);
        }
        
        #endregion

        #region Results
        
        /// <summary>
        /// Execute disposes the proxy as soon as this call returns, before the caller reads from
        /// the stream.
        /// </summary>
        public Stream GetJobResultStream(Guid jobId, string streamName)
        {
            return Execute(() => GetJobResultStreamSyncInternal(jobId, streamName)
            );
        }

        public Task<Stream> GetJobResultStreamAsync(Guid jobId, string streamName)
        {
            return ExecuteAsync(() => GetJobResultStreamAsyncInternal(jobId, streamName), () => GetJobResultStreamSyncInternal(jobId, streamName)
            );
        }

        private Stream GetJobResultStreamSyncInternal(Guid jobId, string streamName)
        {
            return proxy.GetJobResultStream(jobId, streamName);
        }

        private Task<Stream> GetJobResultStreamAsyncInternal(Guid jobId, string streamName)
        {
            return asyncProxy.GetJobResultStreamAsync(jobId, streamName);
        }
        
        public void DeleteJobResult(Guid jobId)
        {
            DeleteJobResult(jobId, null);
        }

        public void DeleteJobResult(Guid jobId, Action afterDeleteAction)
        {
            Execute(() => DeleteJobResultSyncInternal(jobId, afterDeleteAction)
            );
        }

        public Task DeleteJobResultAsync(Guid jobId)
        {
            return DeleteJobResultAsync(jobId, null);
        }

        public Task DeleteJobResultAsync(Guid jobId, Action afterDeleteAction)
        {
            return ExecuteAsync(() => DeleteJobResultAsyncInternal(jobId, afterDeleteAction), () => DeleteJobResultSyncInternal(jobId, afterDeleteAction)
            );
        }

        private void DeleteJobResultSyncInternal(Guid jobId, Action afterDeleteAction)
        {
            proxy.DeleteJobResult(jobId);
            
            afterDeleteAction?.Invoke();
        }

        private Task DeleteJobResultAsyncInternal(Guid jobId, Action afterDeleteAction)
        {
            Task task = asyncProxy.DeleteJobResultAsync(jobId);
            if (afterDeleteAction != null)
            {
                task = task.ContinueWithErrorPropagation(finishedTask =>
                {
                    if (!finishedTask.IsFaulted && !finishedTask.IsCanceled)
                    {
                        afterDeleteAction();
                    }
                });
            }
            return task;
        }

        #endregion
        
        #region Cancel job
        
        public void CancelJob(Guid jobId)
        {
            Execute(() => CancelJobSyncInternal(jobId)
            );
        }

        public Task CancelJobAsync(Guid jobId)
        {
            return ExecuteAsync(() => CancelJobAsyncInternal(jobId), () => CancelJobSyncInternal(jobId)
            );
        }

        private void CancelJobSyncInternal(Guid jobId)
        {
            proxy.CancelJob(jobId);
        }
        
        private Task CancelJobAsyncInternal(Guid jobId)
        {
            return asyncProxy.CancelJobAsync(jobId);
        }
        
        #endregion

        #region Common
        
        /// <summary>
        /// Runs one blocking proxy call and disposes the proxy afterwards in every case. An
        /// AggregateException is replaced by its first inner exception so that callers see the
        /// underlying error; other exceptions propagate unchanged.
        /// </summary>
        private void Execute(Action syncAction)
        {
            try
            {
                syncAction();
            }
            catch (AggregateException e)
            {
                throw e.InnerException;
            }
            finally
            {
                proxy.Dispose();
            }
        }

        /// <summary>
        /// Value-returning twin of the method above, with the same unwrapping and disposal.
        /// </summary>
        private T Execute<T>(Func<T> syncAction)
        {
            try
            {
                return syncAction();
            }
            catch (AggregateException e)
            {
                throw e.InnerException;
            }
            finally
            {
                proxy.Dispose();
            }
        }

        /// <summary>
        /// The path is chosen by isAsync, which is fixed at construction; failures inside the
        /// action are reported through the returned task rather than thrown.
        /// </summary>
        private Task ExecuteAsync(Func<Task> asyncAction, Action syncAction)
        {
            return isAsync ? WrapAsyncActionInTask(asyncAction) : WrapSyncActionInTask(syncAction);
        }

        private Task<T> ExecuteAsync<T>(Func<Task<T>> asyncAction, Func<T> syncAction)
        {
            return isAsync ? WrapAsyncActionInTask(asyncAction) : WrapSyncActionInTask(syncAction);
        }

        /// <summary>
        /// Adapts a void action to the generic version, so the task's result is null.
        /// </summary>
        private Task WrapSyncActionInTask(Action action)
        {
            return WrapSyncActionInTask<object>(() =>
            {
                action();
                return null;
            });
        }

        /// <summary>
        /// Runs the action on the calling thread, so the returned task has already finished when
        /// this method returns. It holds either the value or the exception exactly as thrown, with
        /// no AggregateException unwrapping as in Execute. The proxy is disposed before the task is
        /// handed back.
        /// </summary>
        private Task<T> WrapSyncActionInTask<T>(Func<T> resultFactory)
        {
            var taskCompletionSource = new TaskCompletionSource<T>();
            try
            {
                var result = resultFactory();

                taskCompletionSource.SetResult(result);
            }
            catch (Exception exception)
            {
                taskCompletionSource.SetException(exception);
            }
            finally
            {
                proxy.Dispose();
            }
            
            return taskCompletionSource.Task;
        }
        
        /// <summary>
        /// If creating the task throws synchronously, the wrapper faults at once and the proxy is
        /// disposed here. Otherwise disposal and completion wait for the continuation. Callers get
        /// the wrapper rather than resultTask, so it completes only after disposal has been
        /// attempted.
        /// </summary>
        private Task WrapAsyncActionInTask(Func<Task> resultFactory)
        {
            var taskCompletionSource = new TaskCompletionSource<object>();
            try
            {
                Task resultTask = resultFactory();
                resultTask.ContinueWith(finishedTask => FinishOperation(finishedTask, taskCompletionSource));
            }
            catch (Exception exception)
            {
                taskCompletionSource.SetException(exception);
                proxy.Dispose();
            }

            return taskCompletionSource.Task;
        }
        
        /// <summary>
        /// Generic counterpart of the method above; FinishOperation&lt;T&gt; hands the typed
        /// finished task to Finish.
        /// </summary>
        private Task<T> WrapAsyncActionInTask<T>(Func<Task<T>> resultFactory)
        {
            var taskCompletionSource = new TaskCompletionSource<T>();
            try
            {
                Task<T> resultTask = resultFactory();
                resultTask.ContinueWith(finishedTask => FinishOperation(finishedTask, taskCompletionSource));
            }
            catch (Exception exception)
            {
                taskCompletionSource.SetException(exception);
                proxy?.Dispose();
            }

            return taskCompletionSource.Task;
        }

        /// <summary>
        /// Disposal comes first and completion sits in finally, so the wrapper task is finished
        /// even when Dispose throws.
        /// </summary>
        private void FinishOperation(Task finishedTask, TaskCompletionSource<object> taskCompletionSource)
        {
            // It's complicated to transfer Result between tasks so we don't pass it
            // Also we can send redundant exceptions to task completion source
            try
            {
                proxy?.Dispose();
            }
            finally
            {
                taskCompletionSource.Finish(finishedTask);
            }
        }

        private void FinishOperation<T>(Task<T> finishedTask, TaskCompletionSource<T> taskCompletionSource)
        {
            try
            {
                proxy?.Dispose();
            }
            finally
            {
                taskCompletionSource.Finish(finishedTask);
            }
        }
        
        /// <summary>
        /// Used by RemoveJobsAsyncInternal; Finish receives all the finished tasks at once.
        /// </summary>
        private void FinishOperation(Task[] finishedTasks, TaskCompletionSource<object> taskCompletionSource)
        {
            // It's complicated to transfer Result between tasks so we don't pass it
            // Also we can send redundant exceptions to task completion source
            try
            {
                proxy?.Dispose();
            }
            finally
            {
                taskCompletionSource.Finish(finishedTasks);
            }
        }

        #endregion

        /// <summary>
        /// Used for every blocking call and disposed at the end of each operation.
        /// </summary>
        private readonly IJobExecutionRouterProxy proxy;
        /// <summary>
        /// Only read when isAsync is true.
        /// </summary>
        private readonly IJobSchedulerAsyncInternal asyncProxy;
        private readonly bool isAsync;
    }
}
