using System;
using System.Threading.Tasks;

namespace ValteMex.JobEngine
{
    /// <summary>
    /// Task class extensions
    /// </summary>
    public static class JobEngineTaskExtensions
    {
        /// <summary>
        /// Converts and executes asynchronous task to a synchronous one.
        /// </summary>
        /// <typeparam name="T">Type of the returning value.</typeparam>
        /// <param name="task">Task to execute synchronously.</param>
        /// <returns>Result of the task.</returns>
        public static T ExecuteSynchronously<T>(this Task<T> task)
        {
            // Blocks the caller until the task ends and rethrows only the first flattened inner
            // exception. Others are dropped, and the original stack trace is replaced.
            try
            {
                T result = task.Result;
                return result;
            }
            catch (AggregateException aex)
            {
                // A canceled task surfaces here as TaskCanceledException.
                throw aex.Flatten().InnerException;
            }
        }

        /// <summary>
        /// Converts and executes asynchronous task to a synchronous one.
        /// </summary>
        /// <param name="task">Task to execute synchronously.</param>
        /// <returns>Result of the task.</returns>
        public static void ExecuteSynchronously(this Task task)
        {
            try
            {
                task.Wait();
            }
            catch (AggregateException aex)
            {
                throw aex.Flatten().InnerException;
            }
        }

        /// <summary>
        /// Generates and immediately terminates a task. Greatly efficient when task
        /// needs to return a value without any asynchronous action performed. 
        /// </summary>
        /// <returns>A terminated task with a void result value.</returns>
        public static Task GetCompleted()
        {
            // One TaskCompletionSource is allocated per call; no shared completed task is reused.
            var tcs = new TaskCompletionSource<object>();
            tcs.SetResult(null);
            return tcs.Task;
        }

        /// <summary>
        /// Generates and immediately terminates a task. Greatly efficient when task
        /// needs to return a value without any asynchronous action performed.
        /// </summary>
        /// <param name="value">Result value of the task.</param>
        /// <returns>A terminated task with a given <paramref name="value"/> result value.</returns>
        public static Task<T> GetCompleted<T>(T value)
        {
            var tcs = new TaskCompletionSource<T>();
            tcs.SetResult(value);
            return tcs.Task;
        }

        /// <summary>
        /// Generates and immediately terminates a task with the given exception.
        /// </summary>
        /// <returns>A failed task with a void result value.</returns>
        public static Task GetFailed(Exception exception)
        {
            var tcs = new TaskCompletionSource<object>();
            // A null exception makes SetException throw ArgumentNullException.
            tcs.SetException(exception);
            return tcs.Task;
        }

        /// <summary>
        /// Generates and immediately terminates a task with the given exception.
        /// </summary>
        /// <returns>A failed task with a given <paramref name="exception"/> value.</returns>
        public static Task<T> GetFailed<T>(Exception exception)
        {
            var tcs = new TaskCompletionSource<T>();
            tcs.SetException(exception);
            return tcs.Task;
        }

        /// <summary>
        /// Converts asynchronous operation represented by task into an asynchronous operation with a BeginXXX/EndXXX pattern.
        /// </summary>
        /// <param name="task">Task to be converted.</param>
        /// <param name="callback">This <see cref="T:System.AsyncCallback"/> delegate references an optional callback
        /// method to be invoked when given task terminates.</param>
        /// <param name="asyncState">A user-provided object to be returned from the generated
        /// <see cref="T:System.IAsyncResult"/> interface.</param>
        /// <returns></returns>
        public static IAsyncResult ToAsyncResult(this Task task, AsyncCallback callback, object asyncState)
        {
            // asyncState goes into the new task, so the returned IAsyncResult.AsyncState gives it
            // back to APM callers.
            var tcs = new TaskCompletionSource<object>(asyncState);
            // The default scheduler keeps the continuation off any ambient scheduler, such as the
            // job scheduler.
            task.ContinueWith(a =>
            {
                // Inner exceptions are copied so the APM End call sees the original faults, not a
                // nested AggregateException.
                if (task.IsFaulted) tcs.TrySetException(task.Exception.InnerExceptions);
                else if (task.IsCanceled) tcs.TrySetCanceled();
                else tcs.TrySetResult(null);
                // The callback runs only after tcs is completed, so an End call made inside it
                // does not block.
                if (callback != null) callback(tcs.Task);
            }, System.Threading.CancellationToken.None, TaskContinuationOptions.None, TaskScheduler.Default);
            return tcs.Task;
        }

        /// <summary>
        /// Converts asynchronous operation represented by task into an asynchronous operation with a BeginXXX/EndXXX pattern.
        /// </summary>
        /// <param name="task">Task to be converted.</param>
        /// <param name="callback">This <see cref="T:System.AsyncCallback"/> delegate references an optional callback
        /// method to be invoked when given task terminates.</param>
        /// <param name="asyncState">A user-provided object to be returned from the generated
        /// <see cref="T:System.IAsyncResult"/> interface.</param>
        /// <returns></returns>
        public static IAsyncResult ToAsyncResult<T>(this Task<T> task, AsyncCallback callback, object asyncState)
        {
            var tcs = new TaskCompletionSource<T>(asyncState);
            task.ContinueWith(a =>
            {
                // Result is read only on success, where it is already available.
                if (task.IsFaulted) tcs.TrySetException(task.Exception.InnerExceptions);
                else if (task.IsCanceled) tcs.TrySetCanceled();
                else tcs.TrySetResult(task.Result);
                if (callback != null) callback(tcs.Task);
            }, System.Threading.CancellationToken.None, TaskContinuationOptions.None, TaskScheduler.Default);
            return tcs.Task;
        }

        /// <summary>
        /// Continues task execution with a given delegate and retransmits the exceptions raised by delegate's invocation.
        /// If the original task fails, the specified delegate will also be invoked.
        /// The resultant task is faulted with inner exceptions raised either during the original task or the delegate's invocation.
        /// If the delegate invocation has no unhandled exception and the original task is not faulted, the result task will terminate with a successful completion status.
        /// </summary>
        /// <param name="task">Task to be continued.</param>
        /// <param name="callback">A delegate to invoke when
        ///     <paramref name="task"/> is finished.</param>
        public static Task ContinueWithErrorPropagation(this Task task, Action<Task> callback)
        {
            var tcs = new TaskCompletionSource<object>();
            // The continuation runs whatever the outcome, so the callback also sees faulted and
            // canceled tasks.
            task.ContinueWith(a =>
            {
                Exception ex = null;
                if (callback != null)
                {
                    try
                    {
                        callback(task);
                    }
                    catch (Exception e)
                    {
                        ex = e;
                    }
                }

                // A callback exception takes priority and hides the original task's faults.
                if (ex != null)
                {
                    tcs.TrySetException(ex);
                }
                else if (task.IsFaulted)
                {
                    tcs.TrySetException(task.Exception.InnerExceptions);
                }
                else if (task.IsCanceled)
                {
                    tcs.TrySetCanceled();
                }
                else
                {
                    tcs.TrySetResult(null);
                }
            }, System.Threading.CancellationToken.None, TaskContinuationOptions.None, TaskScheduler.Default);
            return tcs.Task;
        }

        /// <summary>
        /// Continues task execution with a given delegate and retransmits the exceptions raised by delegate's invocation.
        /// If the original task fails, the specified delegate will also be invoked.
        /// The resultant task is faulted with inner exceptions raised either during the original task or the delegate's invocation.
        /// If the delegate invocation has no unhandled exception and the original task is not faulted, the result task will terminate with a successful completion status.
        /// </summary>
        /// <param name="task">Task to be continued.</param>
        /// <param name="callback">A delegate to invoke when
        /// 	<paramref name="task"/> is finished.</param>
        /// <returns>A task that will be executed upon the original task finish and will propagate all its exceptions.</returns>
        public static Task<T> ContinueWithErrorPropagation<T>(this Task<T> task, Action<Task<T>> callback)
        {
            var tcs = new TaskCompletionSource<T>();
            // Same ordering as the non-generic overload: the callback's exception first, then the
            // task's faults, then cancellation, then the result.
            task.ContinueWith(a =>
            {
                Exception ex = null;
                if (callback != null)
                {
                    try
                    {
                        callback(task);
                    }
                    catch (Exception e)
                    {
                        ex = e;
                    }
                }

                if (ex != null)
                {
                    tcs.TrySetException(ex);
                }
                else if (task.IsFaulted)
                {
                    tcs.TrySetException(task.Exception.InnerExceptions);
                }
                else if (task.IsCanceled)
                {
                    tcs.TrySetCanceled();
                }
                else
                {
                    tcs.TrySetResult(task.Result);
                }
            }, System.Threading.CancellationToken.None, TaskContinuationOptions.None, TaskScheduler.Default);
            return tcs.Task;
        }

        /// <summary>
        /// Waits for the task finish and translates <see cref="AggregateException"/> into inner exception.
        /// </summary>
        /// <param name="task">Task to be synchronously waited for completion.</param>
        public static void WaitWithExceptionUnwrap(this Task task)
        {
            try
            {
                task.Wait();
            }
            catch (AggregateException aex)
            {
                // Same behaviour as ExecuteSynchronously: only the first inner exception is
                // rethrown.
                throw aex.Flatten().InnerException;
            }
        }

        /// <summary>
        /// Gets a computation result in a synchronous manner and translates <see cref="AggregateException"/> into inner exception.
        /// </summary>
        /// <param name="task">Task to get the result of.</param>
        /// <returns>Computation result of the given task.</returns>
        public static T GetResultWithExceptionUnwrap<T>(this Task<T> task)
        {
            try
            {
                return task.Result;
            }
            catch (AggregateException aex)
            {
                throw aex.Flatten().InnerException;
            }
        }

        /// <summary>
        /// Runs error handling on the unhandled exceptions of the given task.
        /// </summary>
        /// <param name="task">Task to be monitored for its unhandled exceptions.</param>
        /// <param name="exceptionHandler">Action to be invoked on unhandled exceptions of the given <paramref name="task"/>.</param>
        public static void HandlePossibleErrors(this Task task, Action<Exception> exceptionHandler)
        {
            // The continuation also runs for successful tasks; there Wait returns at once and the
            // handler is not called.
            task.ContinueWith(finishedTask => HandleTaskErrors(finishedTask, exceptionHandler));
        }

        private static void HandleTaskErrors(Task task, Action<Exception> exceptionHandler)
        {
            try
            {
                // Waiting here also observes the task's exceptions, so they are not reported as
                // unobserved.
                task.Wait();
            }
            catch (AggregateException ex)
            {
                // Each flattened exception is passed to the handler in turn; returning true marks
                // all of them handled, so nothing is rethrown.
                ex.Flatten().Handle(ex2 =>
                {
                    exceptionHandler(ex2);
                    return true;
                });
            }
            catch (Exception ex)
            {
                // Catches anything other than AggregateException, though Wait on a finished task
                // throws only that.
                exceptionHandler(ex);
            }
        }
    }
}
