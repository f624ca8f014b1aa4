/*
 * Collects diagnostic task groups and runs their tasks into a single zip archive. Groups come from
 * settings files in a root directory and its immediate subdirectories, plus one group built from
 * an active diagnostics contract. Groups that share a description are merged, and groups and tasks
 * are sorted. RunTasks runs three phases in order: active diagnostics tasks, then normal tasks,
 * then final tasks. Tasks within a phase run in parallel, all writing to one zip stream and one
 * shared dictionary, and a progress event is raised before and after each task. The contract is
 * kept open until Dispose.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ICSharpCode.SharpZipLib.Zip;
using ValteMex.Diagnostics.Model;
using ValteMex.Diagnostics.Model.ActiveDiagnostics;
using ValteMex.Logging;
using ValteMex.Orion.ActiveDiagnostics.Contract;


namespace ValteMex.Diagnostics
{
	internal class DiagnosticsEngine : IDisposable
	{
	    /// <summary>
	    /// One static logger serves the engine and every LogWrapper.
	    /// </summary>
	    private static readonly Log log = new Log();


        /// <summary>
        /// Adapts the static logger to IDiagnosticLog so the contract factory can log, with a fixed
        /// prefix on each message.
        /// </summary>
        private class LogWrapper : IDiagnosticLog
        {
            private readonly string _prefix;

            public LogWrapper(string prefix)
            {
                // The appended space makes "AD contract:" produce "AD contract: message".
                _prefix = prefix + " ";
            }

            public void Debug(object message)
            {
                log.Debug(_prefix + message);
            }

            public void DebugFormat(string format, params object[] args)
            {
                log.DebugFormat(_prefix + format, args);
            }
        }

	    private readonly DirectoryInfo _rootDirectoryInfo;
	    private string outputZipFile;
	    /// <summary>
	    /// Stays null if creating the contract throws; Dispose releases it.
	    /// </summary>
	    private ActiveDiagnosticsContract _activeDiagnosticsContract;

	    public DiagnosticsEngine(DirectoryInfo directoryInfo)
	    {
	        _rootDirectoryInfo = directoryInfo;
	        // Groups load inside the constructor, so settings files are read and the contract is
	        // created when the engine is built.
	        LoadAllGroups();

	        outputZipFile = Settings.DefaultOutputFile;
	    }

	    private List<ITaskGroup> groups = new List<ITaskGroup>();
	    public List<ITaskGroup> Groups
	    {
	        get
	        {
	            return groups;
	        }
	    }

	    public string OutputZipFile
	    {
	        get
	        {
	            return outputZipFile;
	        }
	        set
	        {
	            outputZipFile = value;
	        }
	    }

	    public event EventHandler<RunTasksStatusChangedEventArgs> RunTasksStatusChanged;

	    public int TotalTaskCount
	    {
	        get
	        {	            
	            // Progress denominator: counts only tasks whose ShouldExecute is true, across all
	            // groups.
	            return Groups.SelectMany(g => g.Tasks).Count(t => t.ShouldExecute);
	        }
	    }

        public void LoadAllGroups()
        {
            // Clearing first makes a repeated call rebuild the list instead of appending to it.
            groups.Clear();
            FileInfo[] settingsFiles = GetSettingsFiles(_rootDirectoryInfo);                
            AddGroupsFromFiles(settingsFiles);
            AddGroupsFromActiveDiagnostics();
            // Merging must come after both loads so that file groups and the active diagnostics
            // group with equal descriptions are combined.
            MergeAndSortGroups();
        }

		public void RunTasks(int ignoreLogFilesOlderThanDays, ITaskGroup attachmentsGroup = null)
		{
		    log.DebugFormat("Skipping files older then {0} days.", ignoreLogFilesOlderThanDays);
		    try
		    {
		        // A concurrent dictionary because tasks running on parallel threads all receive
		        // this same instance.
		        IDictionary<string, string> dupWatcher = new ConcurrentDictionary<string, string>();
		        // The folder must exist before File.Create, which overwrites any existing file at
		        // that path.
		        EnsureZipPathIsCorrect(outputZipFile);

		        using (var outFile = File.Create(outputZipFile))
		        using (var zipStream = new ZipOutputStream(outFile))
		        {
		            // Level 9 is SharpZipLib's strongest compression.
		            zipStream.SetLevel(9);
		            zipStream.UseZip64 = UseZip64.Off;

		            int totalTaskCount = TotalTaskCount;
		            int currentTaskIndex = 0;

		            // Active diagnostics tasks are left out here and handled by GetAdTasks.
		            // FileCopyTask instances get the day limit, and tasks with ShouldExecute false
		            // are dropped.
		            var modelTask = Groups.SelectMany(g => g.Tasks.Where(t => !(t is ActiveDiagnosticsTask))
		                .Select(t => GetNewTaskWrapper(t, g, ignoreLogFilesOlderThanDays))).Where(t => t.ShouldExecute).ToList();

		            // This call may also remove results tasks from modelTask. It returns null when
		            // no active diagnostics task will run.
		            List<TaskWrapper> adTasks = GetAdTasks(modelTask, ignoreLogFilesOlderThanDays);

		            // Attachment tasks are added as they are, without the ShouldExecute filter or
		            // the day limit.
		            if (attachmentsGroup != null && attachmentsGroup.Tasks.Any())
		                modelTask.AddRange(
		                    attachmentsGroup.Tasks.Select(t => new TaskWrapper(t, attachmentsGroup)));

		            var finalTasks = modelTask.Where(t => t.IsFinal).ToList();
		            // Except compares wrappers by reference, which works because finalTasks holds
		            // the same wrapper objects.
		            var normalTasks = modelTask.Except(finalTasks).ToList();
		            // Each Parallel.ForEach blocks until its phase finishes, so final tasks start
		            // only after all others. A null list is skipped.
		            foreach (var taskList in new[] { adTasks, normalTasks, finalTasks })
		            {
		                if (taskList != null)
		                    Parallel.ForEach(taskList, (task) =>
		                    {
		                        // Example: with 3 of 8 tasks done, 3/8*100 = 37.5, which is
		                        // truncated to 37.
		                        double taskProgress = ((double)currentTaskIndex / (double)totalTaskCount) * 100.0;
		                        RaiseRunTasksStatusChanged((int)taskProgress, task.Description, false);
		                        RunTask(task.Task, zipStream, dupWatcher);
		                        Interlocked.Increment(ref currentTaskIndex);
		                        taskProgress = ((double)currentTaskIndex / (double)totalTaskCount) * 100.0;
		                        RaiseRunTasksStatusChanged((int)taskProgress, task.Description, true);
		                    });
		            }
		        }
		    }
		    catch (Exception)
		    {
		        // Any other failure is rethrown to the caller.
		        if (!Thread.CurrentThread.ThreadState.HasFlag(ThreadState.AbortRequested))
		            // don't throw if thread has been aborted
		            throw;
		    }
		}

	    private List<TaskWrapper> GetAdTasks(List<TaskWrapper> allTasks, int ignoreLogFilesOlderThanDays)
	    {
	        // Every active diagnostics task registers with one shared dependency object. The tasks
	        // are then ordered by descending GetOrderFor value of their suite name.
	        List<TaskWrapper> adTasks = Groups.SelectMany(g => g.Tasks.Where(t => t is ActiveDiagnosticsTask)
                    .Select(t => GetNewTaskWrapper(t, g, ignoreLogFilesOlderThanDays))).Where(t => t.ShouldExecute).ToList();
	        if (adTasks.Count > 0)
	        {
	            var adDep = new AdTestDependency();
	            foreach (TaskWrapper task in adTasks)
	            {
	                var adTask = task.Task as ActiveDiagnosticsTask;
	                adDep.Register(adTask);
	                adTask.TestDependency = adDep;
	            }
	            adTasks = adTasks.OrderByDescending(t => adDep.GetOrderFor(((ActiveDiagnosticsTask) t.Task).SuiteName)).ToList();
	        }
	        else
	        {
	            // With no suite to run, the results task has nothing to report, so it is removed
	            // from the other list.
	            allTasks.RemoveAll(t => t.Task is ActiveDiagnosticsResultsTask);
	            adTasks = null;
	        }
	        return adTasks;
	    }

	    private static TaskWrapper GetNewTaskWrapper(ITask task, ITaskGroup group, int maxLogDays)
	    {
	        // Only FileCopyTask receives the day limit, and it is set on the task object itself,
	        // not on a copy.
	        FileCopyTask fileCopyTask = task as FileCopyTask;
	        if (fileCopyTask == null)
	            return new TaskWrapper(task, group);

	        fileCopyTask.IgnoreLogFilesOlderThanDays = maxLogDays;
	        return new TaskWrapper(fileCopyTask, group);
	    }

	    private static void EnsureZipPathIsCorrect(string filePath)
		{
			try
			{
                var folder = Path.GetDirectoryName(filePath);
			    // A bare file name such as "out.zip" has an empty directory part, so it is
			    // rejected.
			    if (string.IsNullOrWhiteSpace(folder))
			        throw new ArgumentException("Path to zip file is incorrect", "filePath");

			    if (!Directory.Exists(folder))
				    Directory.CreateDirectory(folder);
			}
			catch (Exception ex)
			{
				// The error is logged and then rethrown, so RunTasks fails before creating the
				// file.
				log.Error("Error creating diagnostics folder", ex);
				throw;
			}
		}

	    #region IDisposable methods

	    public void Dispose()
		{
			Dispose(true);
		}

		protected virtual void Dispose(bool disposing)
		{
		    if (disposing)
		    {
                if (_activeDiagnosticsContract != null)
		        {
                    _activeDiagnosticsContract.Dispose();
                    _activeDiagnosticsContract = null;
                }
            }
		}

		#endregion IDisposable methods

        #region private stuff

	    private static void RunTask(ITask task, ZipOutputStream zipStream, IDictionary<string,string> dupWatcher)
		{
			try
			{
			    // Each failure is logged and swallowed, so one task cannot stop the others or
			    // break the parallel loop.
			    task.Run(zipStream, dupWatcher);
			}
			catch (Exception ex)
			{
				log.Error("Error trying to run task: " + task.Description, ex);
			}
		}

        private static FileInfo[] GetSettingsFiles(DirectoryInfo directoryInfo)
        {
            var settingsFiles = directoryInfo.GetFiles(Settings.SettingsFilePattern);
            // Only immediate subdirectories are searched. A subdirectory that fails is logged and
            // skipped, while a failure on the root itself propagates.
            var subdirectories = directoryInfo.GetDirectories();
            foreach (var subdirectory in subdirectories)
            {
                try
                {
                    log.InfoFormat("Exploring directory [{0}]", subdirectory.FullName);
                    var subdirSettingsFiles = subdirectory.GetFiles(Settings.SettingsFilePattern);
                    settingsFiles = settingsFiles.Union(subdirSettingsFiles).ToArray();
                }
                catch (Exception ex)
                {
                    log.Error(ex);
                }
            }
            return settingsFiles;
        }

        private void AddGroupsFromFiles(IEnumerable<FileInfo> settingsFiles)
        {
            foreach (FileInfo settingsFile in settingsFiles)
            {
                log.InfoFormat("Loading tasks from {0}", settingsFile.FullName);

                // Each settings file becomes its own group.
                TaskGroup group = new TaskGroup(settingsFile);

                groups.Add(group);
            }
        }

        private void AddGroupsFromActiveDiagnostics()
        {
            log.Info("Loading tasks from active diagnostics.");
            try
            {
                // A failure here is only logged and leaves the contract null, so the engine still
                // loads file groups.
                _activeDiagnosticsContract = new ContractFactory().Create(new LogWrapper("AD contract:"));
            }
            catch (Exception ex)
            {
                log.Error("Failed to get active diagnostics contract.", ex);                
            }

            if (_activeDiagnosticsContract != null && _activeDiagnosticsContract.Suites.Any())
            {
                // One task per suite plus a single results task that holds the contract.
                var tasks = _activeDiagnosticsContract.Suites
                    .Select(s => new ActiveDiagnosticsTask(s))
                    .Union(new ITask[] { new ActiveDiagnosticsResultsTask(_activeDiagnosticsContract) })
                    .ToList();
                groups.Add(new BasicTaskGroup(Strings.Resources.DIAGNCFGDATA_SO0_18, tasks));
            }
            else
            {
                log.Warn(_activeDiagnosticsContract != null ? "No active diagnostics task were loaded." : "Active diagnostics are not available.");
            }
        }

        private void MergeAndSortGroups()
        {
            IEnumerable<IGrouping<string, ITaskGroup>> multipleGroups =
                Groups.GroupBy(g => g.Description).Where(g => g.Count() > 1);
            foreach (IGrouping<string, ITaskGroup> multipleGroup in multipleGroups)
            {
                // Tasks from all same-named groups go into one new group, ordered by description.
                Groups.Add(
                    new BasicTaskGroup(multipleGroup.Key,
                        multipleGroup.SelectMany(g => g.Tasks).OrderBy(t => t.Description).ToList()));
                multipleGroup.ToList().ForEach(g => Groups.Remove(g));
            }

            // Ordinal comparison is case-sensitive and by code unit, so "Zeta" sorts before
            // "alpha".
            Groups.Sort((a, b) => String.Compare(a.Description, b.Description, StringComparison.Ordinal));
            foreach (var group in Groups)
            {
                group.Tasks.Sort((a, b) => String.Compare(a.Description, b.Description, StringComparison.Ordinal));
            }
        }

        private void RaiseRunTasksStatusChanged(int percentCompleted, string description, bool finished)
        {
            if (RunTasksStatusChanged != null)
            {
                // Handlers run on whichever parallel worker thread raised the event.
                RunTasksStatusChanged(this, new RunTasksStatusChangedEventArgs(percentCompleted, description, finished));
            }
        }

        /// <summary>
        /// Pairs a task with its group so progress messages can name both.
        /// </summary>
        private class TaskWrapper
        {
            private ITaskGroup _group;

            public TaskWrapper(ITask task, ITaskGroup group)
            {
                Task = task;
                _group = group;
            }

            public ITask Task { get; private set; }

            public bool ShouldExecute
            {
                get { return Task.ShouldExecute; }
            }

            public bool IsFinal
            {
                get { return Task.IsFinal; }
            }

            public string Description
            {
                // For example, group "Network" and task "Ping" give "Network - Ping".
                get { return _group.Description + " - " + Task.Description; }
            }
        }
        #endregion
	}
}
