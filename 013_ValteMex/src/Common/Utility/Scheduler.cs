/*
 * Runs scheduled tasks on one background thread. The thread sleeps until the earliest due time
 * among idle tasks, a task change, or the caller's shutdown event. Each task runs either on that
 * thread or through an asynchronous delegate, with a running flag that hides it from scheduling.
 * Begin must be called before anything runs. End signals shutdown, joins the thread, and clears
 * state so Begin can start again.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using ValteMex.Logging;

namespace ValteMex.Common.Utility
{
	public class Scheduler
	{
		private class TaskWrapper
		{
			public ScheduledTask Task;
			public bool RunAsynchronously;
			public bool IsRunning;
		}
		private static readonly Log log = new Log();
		private List<TaskWrapper> tasks = new List<TaskWrapper>();
		
		/// <summary>
		/// Auto-reset event that wakes the loop early when a task is added or an asynchronous run
		/// ends, so the sleep is recomputed.
		/// </summary>
		private readonly AutoResetEvent taskChangedEvent = new AutoResetEvent(false);
		private Thread thread;
		private EventWaitHandle shuttingDownEvent;
		private EventWaitHandle[] waitHandles;
		private static Scheduler instance = new Scheduler();

		public static Scheduler Instance
		{
			get { return instance; }
		}

		private void Run()
		{
			while (true)
			{
				DateTime nextRun = GetNextRunTime();
				TimeSpan timeToSleep = nextRun - DateTime.Now;
				if (timeToSleep < TimeSpan.Zero)
					timeToSleep = TimeSpan.Zero;

				// The 20 ms pad makes the loop wake just after the due time rather than just
				// before it.
				timeToSleep = timeToSleep.Add(TimeSpan.FromMilliseconds(20));

				if (log.IsDebugEnabled)
					log.DebugFormat("Sleeping for {0}", timeToSleep);

				int index = WaitHandle.WaitAny(waitHandles, timeToSleep, false);

				log.Debug("Checking if Scheduler should shutdown");

				if (index != WaitHandle.WaitTimeout && ShuttingDownEvent.Equals(waitHandles[index]))
				{
					log.Info("Got ShuttingDownEvent. Exiting.");
					return;
				}

				if (index == WaitHandle.WaitTimeout && DateTime.Now < nextRun)
				{
					 log.Debug("Woke up too early!");
				}

				List<TaskWrapper> tempTasks;
				lock (tasks)
				{
					// Works on a copy, so tasks can be added or removed without holding the lock
					// while tasks run.
					tempTasks = new List<TaskWrapper>(tasks);
				}

				try
				{
					// Tasks reporting DateTime.MaxValue are never due and are dropped from this
					// pass.
					tempTasks.RemoveAll(item => item.Task.GetNextRunTime() == DateTime.MaxValue);

					foreach (TaskWrapper scheduledTask in tempTasks)
					{
						if (!scheduledTask.IsRunning)
						{
							if (scheduledTask.Task.GetNextRunTime() <= DateTime.Now)
							{
								if (scheduledTask.RunAsynchronously)
								{
									// Marked running before the delegate starts, so later passes
									// and GetNextRunTime skip it until RunTask clears the flag.
									scheduledTask.IsRunning = true;
									TimerCallback del = new TimerCallback(RunTask);
									del.BeginInvoke(scheduledTask, new AsyncCallback(RunTaskCallback), del);
								}
								else
									RunTask(scheduledTask);

								log.Debug("Checking if Scheduler should shutdown");

								// Checked after each run so a long pass stops early; break leaves
								// only the foreach.
								if (ShuttingDownEvent.WaitOne(0, false))
								{
									log.Info("Got ShuttingDownEvent. Exiting.");
									break;
								}
							}
						}
					}
				}
				finally
				{
					tempTasks.Clear();
				}
			}
		}

		public void Begin(EventWaitHandle eventHandle)
		{
			if (eventHandle == null)
				throw new ArgumentNullException("eventHandle");

			// A second Begin while the thread exists is ignored and keeps the first shutdown
			// event.
			if (thread == null)
			{
				shuttingDownEvent = eventHandle;
				waitHandles = new[] { shuttingDownEvent, taskChangedEvent };

				thread = new Thread(Run);
				thread.Name = "Scheduler";
				thread.IsBackground = true;
				thread.Start();
			}
		}

		public void End()
		{
			if (thread != null)
			{
				shuttingDownEvent.Set();
				// Waits for the loop to see the event and return before its state is cleared.
				thread.Join();
				thread = null;

				shuttingDownEvent = null;
				waitHandles = null;
			}
		}

		private DateTime GetNextRunTime()
		{
			DateTime now = DateTime.Now;
			// Relatively unimportant value because caller will find valid time even if initial value it a day in the future.
			DateTime nextRun = now.AddDays(1);
			lock (tasks)
			{
				foreach (TaskWrapper scheduledTask in tasks)
				{
					// Running tasks are left out so an asynchronous task in progress does not
					// force an immediate wake-up.
					if (!scheduledTask.IsRunning)
					{
						DateTime taskNextRunTime = scheduledTask.Task.GetNextRunTime();
						if (taskNextRunTime < nextRun)
						{
							nextRun = taskNextRunTime;
						}
					}
				}
			}

			return nextRun;
		}

		#region Unit Test Hooks
		internal ScheduledTask this[int index]
		{
			get { return tasks[index].Task; }
		}

		internal int Count
		{
			get { return tasks.Count; }
		}

		public EventWaitHandle ShuttingDownEvent
		{
			get { return shuttingDownEvent; }
		}
		#endregion

		public void Add(ScheduledTask task)
		{
			Add(task, false);
		}

		public void Add(ScheduledTask task, bool runAsynchronously)
		{
			lock (tasks)
			{
				tasks.Add(new TaskWrapper { Task = task, RunAsynchronously = runAsynchronously });
				// Wakes the sleeping loop so its wait accounts for the new task.
				taskChangedEvent.Set();
			}
		}

		public void Remove(string taskName)
		{
			lock (tasks)
			{
				// Removes every task with that name; no wake-up is signaled, so a pending sleep
				// may still end at a removed task's time and find nothing due.
				tasks.RemoveAll(task => (task.Task.Name == taskName));
			}
		}

		private void RunTask(object scheduledTask)
		{
			TaskWrapper taskWrapper = (TaskWrapper)scheduledTask;
			try
			{
				taskWrapper.Task.Run();
			}
			catch (Exception ex)
			{
				log.Info("Scheduled task " + taskWrapper.Task.Name + " failed: " + ex);
			}
			finally 
			{
				// Only asynchronous runs signal, because a synchronous run finishes inside the
				// loop, which recomputes its wait on the next iteration.
				taskWrapper.IsRunning = false;
				if (taskWrapper.RunAsynchronously)
					taskChangedEvent.Set();
			}
		}

		private void RunTaskCallback(IAsyncResult async)
		{
			TimerCallback del = (TimerCallback)async.AsyncState;
			// Completes the asynchronous call; task exceptions are already caught and logged in
			// RunTask.
			del.EndInvoke(async);
		}
	}
}
