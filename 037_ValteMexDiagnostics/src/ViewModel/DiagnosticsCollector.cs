/*
 * Drives a diagnostics collection window: it wraps a DiagnosticsEngine, holds the page currently
 * shown, and turns user comments and attached files into an extra task group that the engine runs
 * along with its own groups. Engine status events are re-raised through this class's own events,
 * so the progress page can subscribe without touching the engine. It can also start, or offer to
 * install, a separate Active Diagnostics program. Dispose cancels a running progress page before
 * disposing the engine.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using ICSharpCode.SharpZipLib.Zip;
using ValteMex.Diagnostics.Model;
using ValteMex.Diagnostics.Strings;
using ValteMex.Diagnostics.View;
using ValteMex.Logging;
using ValteMex.Orion.ActiveDiagnostics.Contract;

namespace ValteMex.Diagnostics.ViewModel
{
  
    internal class DiagnosticsCollector : ViewModelBase, IDisposable
    {
    private static readonly Log Log = new Log();

    private const string CommentsFileName = "Comments.txt";

    private const string ActiveDiagnosticsLauncherName = "ValteMex.Orion.ActiveDiagnostics.Launcher.exe";

    private readonly DiagnosticsEngine _engine;

    /// <summary>
    /// Fixed location of the Active Diagnostics installer, checked only when no installed program
    /// path is found.
    /// </summary>
    private readonly string _activeDiagnosticsInstallerPath =
      Environment.ExpandEnvironmentVariables(
        @"%ALLUSERSPROFILE%\Application Data\ValteMex\Installers\ValteMexActiveDiagnostics.msi");

    private ViewModelBase _currentPage;

    public DiagnosticsCollector()
    {
    }

    public DiagnosticsCollector(DiagnosticsEngine engine)
      : this()
    {
      this._engine = engine;      
      MaxLogDays = 5;

      // The window starts on the configuration page; ReloadTasks replaces it the same way after
      // reloading the groups.
      this._currentPage = new Configuration(this);
      
      _engine.RunTasksStatusChanged += engine_RunTasksStatusChanged;
      // Both subscriptions forward to this class's own events; the storing event is static on
      // Task, so it reaches this instance whichever task raises it.
      Task.EngineRunStoringStatusChanged += Task_EngineRunStoringStatusChanged;
    }

    public event EventHandler<RunTasksStatusChangedEventArgs> EngineRunTasksStatusChanged;

    public event EventHandler<StoringFileStatusChangedEventArgs> EngineStoringFileStatusChanged;

    /// <summary>
    /// Lets a view look up a page by its type's simple name: it returns the current page only when
    /// the names match and null otherwise, so at most one page is visible through it at a time.
    /// </summary>
    public ViewModelBase this[string name]
    {
      get
      {
        if (this._currentPage != null)
        {
          if (this._currentPage.GetType().Name == name)
          {
            return this._currentPage;
          }
        }
        return null;
      }
    }

    public ViewModelBase CurrentPage
    {
      get
      {
        return this._currentPage;
      }
      set
      {
        this._currentPage = value;
        // Raising "Item[]" tells bindings on the indexer to query it again, so the view switches
        // to the page whose type matches.
        base.OnPropertyChanged("Item[]");
      }
    }

    public IList<ITaskGroup> Groups
    {
      get { return _engine.Groups; }
    }

    public string WindowTitle
    {
      get
      {
        return Resources.DIAGNCODE_VB1_1;
      }
    }

    public string WindowCaption
    {
      get
      {
        return Resources.Diagnostics_Window_Caption;
      }
    }

    public string FileName
    {
      get { return _engine.OutputZipFile; }
      set { _engine.OutputZipFile = value; }
    }

    public string Comments { get; set; }

    public IList<string> Attachments { get; set; }

    public int MaxLogDays { get; set; }

    /// <summary>
    /// Handles three cases: no registered path (offer the installer if it exists, else show an
    /// error), a registered path whose file is missing (error), or a present program, which is
    /// started through the launcher beside it when that file exists and directly otherwise.
    /// </summary>
    public void RunActiveDiagnostics()
    {
            Window w = Application.Current.MainWindow;
            string executablePath = new ContractFactory().GetInstalledActiveDiagnosticsExePath();
            if (string.IsNullOrEmpty(executablePath))
            {
                Log.Error("Active Diagnostics program was not found in the Registry");
                if (File.Exists(this._activeDiagnosticsInstallerPath))
                {
                    MessageBoxResult result = MessageBox.Show(w, Resources.DIAGNCODE_VB1_14, Resources.DIAGNCODE_VB1_15, MessageBoxButton.YesNo, MessageBoxImage.Question);
                    if (result == MessageBoxResult.Yes)
                    {
                        System.Diagnostics.Process.Start("msiexec", string.Format("/i \"{0}\"", this._activeDiagnosticsInstallerPath));
                    }
                }
                else
                {
                    Log.ErrorFormat("Active Diagnostics installer was not found by the path '{0}'", this._activeDiagnosticsInstallerPath);
                    MessageBox.Show(w, Resources.DIAGNCODE_VB1_10, Resources.DIAGNCODE_VB1_11, MessageBoxButton.OK, MessageBoxImage.Hand);
                }
            }
            else if (!File.Exists(executablePath))
            {
                Log.ErrorFormat("Registry entry for Active Diagnostics exists but the program was not found by the path '{0}'", executablePath);
                MessageBox.Show(w, Resources.DIAGNCODE_VB1_12, Resources.DIAGNCODE_VB1_13, MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            else
            {
                string activeDiagnosticsLauncherPath = Path.Combine(Path.GetDirectoryName(executablePath), ActiveDiagnosticsLauncherName);
                if (File.Exists(activeDiagnosticsLauncherPath))
                {
                    System.Diagnostics.Process.Start(activeDiagnosticsLauncherPath);
                }
                else
                {
                    Log.WarnFormat("Active Diagnostics Launcher was not found by the path '{0}'. Starting Active Diagnostics directly from '{1}'.", activeDiagnosticsLauncherPath, executablePath);
                    System.Diagnostics.Process.Start(executablePath);
                }
            }
    }

    public void ReloadTasks()
    {
      _engine.LoadAllGroups();
      CurrentPage = new Configuration(this);
    }

    public void Dispose()
    {
      Dispose(true);
    }

    protected virtual void Dispose(bool disposing)
    {
      if (disposing)
      {
      // A running collection is cancelled first, so the collecting thread is stopped before the
      // engine it uses is disposed.
      if (_currentPage is Progress)
      {
        var pageToCancel = _currentPage as Progress;
        pageToCancel.CancelCommand.Execute(null);
      }

      _engine.Dispose();
      }
    }


    private void engine_RunTasksStatusChanged(object sender, RunTasksStatusChangedEventArgs e)
    {
      if (EngineRunTasksStatusChanged != null)
          EngineRunTasksStatusChanged(sender, e);
    }


    private void Task_EngineRunStoringStatusChanged(object sender, StoringFileStatusChangedEventArgs e)
    {
      if (EngineStoringFileStatusChanged != null)
        EngineStoringFileStatusChanged(sender, e);
    }

    public void CollectDiagnostics()
    {
        // The progress page makes itself the current page and starts the engine on a background
        // thread, so this call returns at once.
        var progressPage = new Progress(this);
        progressPage.Run();
    }

    public void StartEngine()
    {
      // Called on the progress page's engine thread; the attachments group is null when there is
      // nothing to attach.
      _engine.RunTasks(MaxLogDays, GetAttachmentsTaskGroup());
    }

    private string CreateCommentsFile()
    {
      // Whitespace-only comments write no file; the result stays null and no comments task is
      // added.
      if (string.IsNullOrWhiteSpace(Comments))
        return null;
                
      var comments = Comments.Trim();
      if (comments == string.Empty)
          return null;

      try
      {
        var tempPath = Path.GetTempPath();
        var commentsPath = Path.Combine(tempPath, CommentsFileName);
        // The temp file name never changes, so each run overwrites the comments of an earlier one.
        File.WriteAllText(commentsPath, comments);
        return commentsPath;
      }
      catch (Exception ex)
      {
        Log.Error("Creation of Diagnostics Comments file failed", ex);
      }

      return null;
    }

    private ITaskGroup GetAttachmentsTaskGroup()
    {
      try
      {
        var tasks = new List<ITask>();

        var commentsPath = CreateCommentsFile();
        // File.Exists returns false for a null path, which covers both the no-comments and the
        // failed-write cases.
        if (File.Exists(commentsPath))
          tasks.Add(new AttachmentCopyTask(commentsPath, null));


        if (Attachments != null && Attachments.Any())
        {
          // Attachments sharing a file name get distinct names before being handed to
          // AttachmentCopyTask.
          var attachments = GetUniqueAttachments(Attachments);
          foreach (var attachment in attachments)
            tasks.Add(new AttachmentCopyTask(attachment.Value, attachment.Key));
        }

        // An empty task list yields null, as does any exception while building the tasks.
        if (tasks.Any())
          return new BasicTaskGroup("Diagnostics Attachment", tasks);
      }
      catch (Exception ex)
      {
        Log.Error("Creation of Diagnostics Attachment tasks failed", ex);
      }

      return null;
    }

    private static IDictionary<string, string> GetUniqueAttachments(IEnumerable<string> attachments)
    {
      var uniqueAttachments = new Dictionary<string, string>();
      foreach (var attachment in attachments)
        AddUniqueAttachment(uniqueAttachments, attachment);

      return uniqueAttachments;
    }

    private static void AddUniqueAttachment(IDictionary<string, string> attachments, string filePath)
    {
      var fileName = Path.GetFileName(filePath);
      var fileNameWithoutExtension = Path.GetFileNameWithoutExtension(filePath);
      var extension = Path.GetExtension(filePath);

      int i = 1;
      // Names already used and the comments file name are both reserved; the counter keeps rising
      // across tries, so with "log.txt" and "log(1).txt" taken, another "log.txt" becomes
      // "log(2).txt", and an attached "Comments.txt" becomes "Comments(1).txt".
      while (attachments.ContainsKey(fileName) || fileName == CommentsFileName)
      {
        fileName = string.Format("{0}({1}){2}", fileNameWithoutExtension, i++, extension);
            }

            // The key is the unique name passed to AttachmentCopyTask and the value is the
            // original path.
            attachments.Add(fileName, filePath);
    }
  }
}
