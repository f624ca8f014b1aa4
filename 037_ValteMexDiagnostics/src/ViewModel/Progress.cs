/*
 * Progress page that runs the diagnostics engine in the background and shows its status. Run
 * remembers the previous page, makes itself the current page and starts a BackgroundWorker whose
 * DoWork runs the engine on a separate abortable thread and waits for it. Engine events, raised
 * off the UI thread, are routed through ReportProgress so the caption properties change on the
 * thread that started the worker. On completion it unhooks every handler and moves either to an
 * outcome page or, after a cancel, back to the previous page with the output file deleted.
 */
using ICSharpCode.SharpZipLib.Zip;
using ValteMex.Diagnostics.Strings;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows.Input;
using System.IO;
using System.Windows;
using System.Globalization;
using System.Windows.Threading;

namespace ValteMex.Diagnostics.ViewModel
{
    internal class Progress : ViewModelBase
    {
      private readonly DiagnosticsCollector _godViewModel;
      private bool _aborted;

      public Progress(DiagnosticsCollector godViewModel)
      {
        _godViewModel = godViewModel;
      }

      public ICommand CancelCommand
      {
        get
        {
          // A new command is built on each read; every one of them calls the same CancelCollect.
          return new RelayCommand(anything => CancelCollect());
        }
      }

      public string Caption
      {
        get
        {
            return Resources.DIAGNCODE_VB1_3;
        }
      }

      public string CancelCaption
      {
        get { return Resources.Diagnostics_Cancel_Caption; }
      }

      private int _progressValue;
      public int ProgressValue
      {
        // The bar never shows below 2, so it is visible as soon as the page appears; a reported 0
        // displays as 2.
        get { return Math.Max(2, _progressValue); }
        set
        {
          _progressValue = value;
          OnPropertyChanged("ProgressValue");
        }
      }

      private string _taskDetails;
      public string TaskDetails
      {
        get { return _taskDetails; }
        set
        {
          _taskDetails = value;
          OnPropertyChanged("TaskDetails");
        }
      }

      private string _storingDetails;
      public string StoringDetails
      {
        get { return _storingDetails; }
        set
        {
          _storingDetails = value;
          OnPropertyChanged("StoringDetails");
        }
      }

      private BackgroundWorker _backgroundWorker;
      private Thread _killableThread;
      private ViewModelBase _previousPage;

      public void Run() 
      {
      	// Saved so a cancelled run can return to the page that was showing before.
      	_previousPage = _godViewModel.CurrentPage;
        _godViewModel.CurrentPage = this;

        StartEngine();
      }

      private void StartEngine()
      {
        // Subscribing before the worker starts means engine events from the start of the run are
        // caught.
        _godViewModel.EngineRunTasksStatusChanged += godViewModel_Engine_RunTasksStatusChanged;
        _godViewModel.EngineStoringFileStatusChanged += _godViewModel_EngineStoringFileStatusChanged;

        _backgroundWorker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
        _backgroundWorker.DoWork += backgroundWorker_DoWork;
        _backgroundWorker.ProgressChanged += backgroundWorker_ProgressChanged;
        _backgroundWorker.RunWorkerCompleted += backgroundWorker_RunWorkerCompleted;
        _backgroundWorker.RunWorkerAsync();
      }

      private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
      {
          // this prevents setting the default language as locale 
          Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");
        // The engine runs on its own thread rather than the worker's so CancelCollect can abort
        // it; Join keeps the worker busy until the engine ends.
        _killableThread = new Thread(_godViewModel.StartEngine);
        _killableThread.CurrentUICulture = new CultureInfo("en-US");
        _killableThread.IsBackground = true;
        _killableThread.Start();
        _killableThread.Join();
      }

      private void godViewModel_Engine_RunTasksStatusChanged(object sender, RunTasksStatusChangedEventArgs e)
      {
        // The event args travel as user state; ProgressChanged tells the two event kinds apart by
        // their type.
        _backgroundWorker.ReportProgress(e.PercentCompleted, e);
      }

      private void _godViewModel_EngineStoringFileStatusChanged(object sender, StoringFileStatusChangedEventArgs e)
      {
        // Storing events carry no percentage, so the last value is reported again and the bar
        // stays where it is.
        _backgroundWorker.ReportProgress(_progressValue, e);
      }

      private void backgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
      {
        ProgressValue = e.ProgressPercentage;
        var args = e.UserState as RunTasksStatusChangedEventArgs;
        if (args != null)
        {
          TaskDetails = GetTaskProgressCaption(args);
        }

        var fileStatusChangedEventArgs = e.UserState as StoringFileStatusChangedEventArgs;
        if (fileStatusChangedEventArgs != null)
        {
          StoringDetails = GetStoringProgressCaption(fileStatusChangedEventArgs.Description);
        }
      }

      private string GetStoringProgressCaption(string file)
      {
        return !string.IsNullOrEmpty(file) ? String.Format(Resources.Diagnostics_Progress_Storing_Label, file): string.Empty;
      }

      private readonly List<string> _runningTasks = new List<string>();
      private readonly object _runningTasksLock = new object();

      /// <summary>
      /// Keeps a list of running task descriptions: an unfinished event adds one, a finished one
      /// removes its first match. Only the five most recently added are listed; with seven running,
      /// the two oldest are skipped and a line counting 2 more is appended.
      /// </summary>
      private string GetTaskProgressCaption(RunTasksStatusChangedEventArgs args)
      {
        string caption = string.Empty;

        if (args != null)
        {
          string description = args.Description;
          lock (_runningTasksLock)
          {
            if (!args.Finished)
            {
              _runningTasks.Add(description);
            }
            else if (args.Finished && _runningTasks.Contains(description))
            {
              _runningTasks.Remove(description);
            }

            var hiddenRunningTasksCount = _runningTasks.Count > 5 ? _runningTasks.Count - 5 : 0;
            var runningTasks = _runningTasks.Skip(hiddenRunningTasksCount).ToList();
            if (hiddenRunningTasksCount > 0)
            {
              runningTasks.Add(string.Format(Resources.Diagnostics_Progress_More_Running_Task, hiddenRunningTasksCount));
            }


            caption = runningTasks.Any() ? string.Join(Environment.NewLine, runningTasks) : string.Empty;
          }
        }
        return caption;
      }

      private void CancelCollect()
      {
        // The flag turns a second cancel into a no-op; Join waits until the engine thread has
        // actually stopped.
        if (_killableThread != null && !_aborted)
        {
          _aborted = true;
          _killableThread.Abort();
          _killableThread.Join();
        }
      }

      private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
      {
        // Handlers are removed so events from a later run do not reach this page.
        _godViewModel.EngineRunTasksStatusChanged -= godViewModel_Engine_RunTasksStatusChanged;
        _godViewModel.EngineStoringFileStatusChanged -= _godViewModel_EngineStoringFileStatusChanged;

        _backgroundWorker.DoWork -= backgroundWorker_DoWork;
        _backgroundWorker.ProgressChanged -= backgroundWorker_ProgressChanged;
        _backgroundWorker.RunWorkerCompleted -= backgroundWorker_RunWorkerCompleted;

        _backgroundWorker.Dispose();
        _backgroundWorker = null;

        // After a normal finish the outcome page gathers its information before it is shown.
        if (!_aborted)
        {
          var outcome = new Outcome(_godViewModel);
          outcome.GatherInfo();

          _godViewModel.CurrentPage = outcome;
        }
        else
        {
          // Whatever output file exists after a cancel is deleted before returning to the previous
          // page.
          if (File.Exists(_godViewModel.FileName))
          {
            File.Delete(_godViewModel.FileName);
          }

          _godViewModel.CurrentPage = _previousPage;
        }

        }
    }
}
