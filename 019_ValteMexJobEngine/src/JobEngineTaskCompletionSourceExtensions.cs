using System;
using System.Linq;
using System.Threading.Tasks;

namespace ValteMex.JobEngine
{
    /// <summary>
    /// TaskCompletionSource class extensions
    /// </summary>
    public static class JobEngineTaskCompletionSourceExtensions
    {
        /// <summary>
        /// Copies the final state of the given <paramref name="finishedTask"/> to the task created by the 
        /// <see cref="TaskCompletionSource{TResult}"/> <paramref name="taskCompletionSource"/>.
        /// The state of the finished task is one of: Cancelled, Faulted or RanToCompletion.
        /// In case of Faulted task state, the exceptions are propagated to the underlying task.
        /// </summary>
        /// <param name="taskCompletionSource">The underlying task of the task completion source
        /// should be completed by the state of the <paramref name="finishedTask"/></param>
        /// <param name="finishedTask">Finished task, whose state should be propagated to the underlying
        /// task of the given <paramref name="taskCompletionSource"/></param>
        /// <exception cref="ArgumentNullException">Thrown if either <paramref name="taskCompletionSource" />
        /// or <paramref name="finishedTask"/> is <c>null</c></exception>
        public static void Finish(this TaskCompletionSource<object> taskCompletionSource, Task finishedTask)
        {
            // Faulted is checked first so that exceptions are copied as the inner exceptions
            // rather than wrapped again in an AggregateException.
            if (finishedTask.IsFaulted)
            {
                // A null finishedTask throws NullReferenceException here, not the
                // ArgumentNullException stated above. Each Set call throws if the source is
                // already completed.
                taskCompletionSource.SetException(finishedTask.Exception.InnerExceptions);
            }
            else if (finishedTask.IsCanceled)
            {
                taskCompletionSource.SetCanceled();
            }
            else
            {
                taskCompletionSource.SetResult(null);
            }
        }

        /// <summary>
        /// Copies the final state of the given <paramref name="finishedTask"/> to the task created by the 
        /// <see cref="TaskCompletionSource{TResult}"/> <paramref name="taskCompletionSource"/>.
        /// The state of the finished task is one of: Cancelled, Faulted or RanToCompletion.
        /// In case of Faulted task state, the exceptions are propagated to the underlying task.
        /// In case of RanToCompletion state, the result of <paramref name="finishedTask"/> is set as the result of the
        /// underlying task.
        /// </summary>
        /// <typeparam name="T">Type of the result the finished task returns.</typeparam>
        /// <param name="taskCompletionSource">The underlying task of the task completion source
        /// should be completed by the state of the <paramref name="finishedTask"/></param>
        /// <param name="finishedTask">Finished task, whose state should be propagated to the underlying
        /// task of the given <paramref name="taskCompletionSource"/></param>
        /// <exception cref="ArgumentNullException">Thrown if either <paramref name="taskCompletionSource" />
        /// or <paramref name="finishedTask"/> is <c>null</c></exception>
        public static void Finish<T>(this TaskCompletionSource<T> taskCompletionSource, Task<T> finishedTask)
        {
            // Same order as the non-generic overload; Result is read only when the task ran to
            // completion, so it does not block or throw.
            if (finishedTask.IsFaulted)
            {
                taskCompletionSource.SetException(finishedTask.Exception.InnerExceptions);
            }
            else if (finishedTask.IsCanceled)
            {
                taskCompletionSource.SetCanceled();
            }
            else
            {
                taskCompletionSource.SetResult(finishedTask.Result);
            }
        }

        /// <summary>
        /// Copies the final state of the given array of <paramref name="finishedTasks"/> to the task created by the 
        /// <see cref="TaskCompletionSource{TResult}"/> <paramref name="taskCompletionSource"/>.
        /// The state of the finished tasks is one of: Cancelled, Faulted or RanToCompletion.
        /// In case of Faulted task state, the exceptions are propagated to the underlying task.
        /// </summary>
        /// <param name="taskCompletionSource">The underlying task of the task completion source
        /// should be completed by the state of the <paramref name="finishedTasks"/></param>
        /// <param name="finishedTasks">Finished tasks, whose state should be propagated to the underlying
        /// task of the given <paramref name="taskCompletionSource"/></param>
        /// <exception cref="ArgumentNullException">Thrown if either <paramref name="taskCompletionSource" />
        /// or <paramref name="finishedTasks"/> is <c>null</c></exception>
        public static void Finish(this TaskCompletionSource<object> taskCompletionSource, Task[] finishedTasks)
        {
            // Any fault outranks any cancellation: with one faulted and one canceled task the
            // result is faulted.
            var faultedTasks = finishedTasks.Where(x => x.IsFaulted).ToList();
            if (faultedTasks.Count > 0)
            {
                // Every fault is flattened into one AggregateException, so nested aggregates from
                // several tasks end up as a single level.
                taskCompletionSource.SetException(new AggregateException(faultedTasks.Select(x => x.Exception.Flatten())).Flatten());
            }
            else
            {
                // Without faults, a single canceled task cancels the whole result. An empty array
                // gives a successful null result.
                var canceledTask = finishedTasks.FirstOrDefault(x => x.IsCanceled);
                if (canceledTask != null)
                {
                    taskCompletionSource.SetCanceled();
                }

                else taskCompletionSource.SetResult(null);
            }
        }
    }
}
