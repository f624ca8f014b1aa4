namespace ValteMex.NTM.BootstrapperBA
{
  using System;
  using System.Windows;
  using System.Windows.Input;
  using System.Windows.Interop;
  using System.Windows.Threading;
  using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

  /// <summary>
  /// View model for pre install view.
  /// </summary>
  public class PreInstallViewModel : PropertyBase
  {
    /// <summary>
    /// Handle to main attach.
    /// </summary>
    private IntPtr hwnd = IntPtr.Zero;
    private bool downgrade;
    private bool privileges;
    private ICommand installCommand;
    private ICommand repairCommand;
    private ICommand uninstallCommand;
    /// <summary>
    /// Gets mainViewModel
    /// </summary>
    public MainViewModel MainViewModel { get; private set; }

    /// <summary>
    /// Gets or sets a value indicating whether there are no blocking conditions.
    /// </summary>
    public bool CanContinue { get; set; }

    /// <summary>
    /// Gets message why installation is not possible.
    /// </summary>
    public string BlockMessage { get; private set; }

    /// <summary>
    /// Gets message why installation cannot be repaired or uninstalled.
    /// </summary>
    public string RepairMessage { get; private set; }

    /// <summary>
    /// Gets a value indicating whether to show button for modifying installation.
    /// </summary>
    public bool ShowOptionsButton
    {
      get
      {
        // During an upgrade the modify options are hidden.
        return !this.IsUpgrade;
      }
    }

    /// <summary>
    /// Gets a value indicating whether the bundle is an upgrade is an upgrade over earlier bundle.
    /// </summary>
    public bool IsUpgrade
    {
      get
      {
        Version currentVersion;
        // IsUpgrade is true only when the product can be installed and a registry version parses.
        // The bundle version must then be strictly greater; an equal or lower version gives false.
        if (this.CanInstall && Version.TryParse(RegistryHelper.GetValueData(@"Version"), out currentVersion))
        {
          Version newVersion = BootstrapperBa.Model.Engine.VersionVariables["ProductVersion"];
          return newVersion.CompareTo(currentVersion) == 1;
        }

        return false;
      }
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="PreInstallViewModel"/> class.
    /// </summary>
    /// <param name="mainViewModel">Instance of main view model.</param>
    /// <param name="blockMessage">Message why there is installation blocked.</param>
    public PreInstallViewModel(MainViewModel mainViewModel, string blockMessage)
    {
      this.MainViewModel = mainViewModel;
      this.BlockMessage = blockMessage;
      this.RepairMessage = string.Format(Resources.PreInstallViewModel_Repair_or_uninstall, this.MainViewModel.AppName);
      BootstrapperBa.Model.Bootstrapper.DetectBegin += this.BootstrapperDetectBegin;
      BootstrapperBa.Model.Bootstrapper.DetectRelatedBundle += this.BootstrapperDetectRelatedBundle;
      BootstrapperBa.Model.Bootstrapper.DetectPackageComplete += this.BootstrapperDetectPackageComplete;
      BootstrapperBa.Model.Bootstrapper.DetectComplete += this.BootstrapperDetectComplete;
      BootstrapperBa.Model.Bootstrapper.PlanPackageBegin += this.Bootstrapper_PlanPackageBegin;
	  BootstrapperBa.Model.Bootstrapper.PlanComplete += this.BootstrapperPlanComplete;
      BootstrapperBa.Model.Bootstrapper.ResolveSource += this.Bootstrapper_ResolveSource;
      BootstrapperBa.Model.Bootstrapper.ApplyComplete += this.BootstrapperApplyComplete;
      BootstrapperBa.Model.Bootstrapper.Error += this.BootstrapperError;
    }

    /// <summary>
    /// Bootstrapper Error event handler.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">Instance of the event.</param>
    private void BootstrapperError(object sender, ErrorEventArgs e)
    {
      lock (this)
      {
        if (!this.MainViewModel.Canceled)
        {
            BootstrapperBa.Model.Engine.Log(LogLevel.Error, "Exception occured");
            // Error 1223 during apply returns to the state saved before apply instead of showing
            // an error box, so the user can choose again.
            if (InstallationState.Applying == this.MainViewModel.State && 1223 == e.ErrorCode)
            {
                this.MainViewModel.State = this.MainViewModel.PreApplyState;
            }
            else
            {
                this.MainViewModel.Message = e.ErrorMessage;
                if (Display.Full == BootstrapperBa.Model.Command.Display)
                {
                    var msgbox = MessageBoxButton.OK;
                    // The low four bits of UIHint choose the buttons. Values not listed keep the
                    // OK button.
                    switch (e.UIHint & 0xF)
                    {
                        case 0: msgbox = MessageBoxButton.OK; break;
                        case 1: msgbox = MessageBoxButton.OKCancel; break;
                        case 3: msgbox = MessageBoxButton.YesNoCancel; break;
                        case 4: msgbox = MessageBoxButton.YesNo; break;
                    }

                    var result = MessageBoxResult.None;
                    // The message box must be shown on the view's UI thread, and Invoke blocks
                    // until it closes so result is set before it is used.
                    BootstrapperBa.View.Dispatcher.Invoke(new Action(() =>
                    {
                        result = MessageBox.Show((Window)BootstrapperBa.View, e.ErrorMessage, this.MainViewModel.AppName, msgbox, MessageBoxImage.Error);
                    }), new object[0]);

                    // The box's answer is passed back only when the hint matched a button set
                    // listed above; otherwise the engine's default result stays.
                    if ((e.UIHint & 0xF) == (int)msgbox)
                    {
                        e.Result = (Result)result;
                    }
                }
            }
        }
        else
        {
            BootstrapperBa.Model.Engine.Log(LogLevel.Error, "Cancelled by user");
            e.Result = Result.Cancel;
        }
      }
    }

    /// <summary>
    /// Bootstrapper ResolveSource event handler.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">Instance of the event.</param>
    private void Bootstrapper_ResolveSource(object sender, ResolveSourceEventArgs e)
    {
      // A package with a download source is downloaded; with none, Ok lets the engine carry on
      // with the local source.
      e.Result = !string.IsNullOrEmpty(e.DownloadSource) ? Result.Download : Result.Ok;
    }

    /// <summary>
    /// Bootstrapper PlanPackageBegin event handler.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">Instance of the event.</param>
    private void Bootstrapper_PlanPackageBegin(object sender, PlanPackageBeginEventArgs e)
    {
      // decide to skip dotNet 4.0
      if (e.PackageId.Equals("NetFx40Web", StringComparison.InvariantCultureIgnoreCase))
      {
        // Requesting None keeps this package out of the plan regardless of what detection found.
        e.State = RequestState.None;
        BootstrapperBa.Model.Engine.Log(LogLevel.Verbose, string.Format("dotNet 4.0 action skipped"));
      }
    }

    /// <summary>
    /// Bootstrapper PlanComplete event handler.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">Instance of the event.</param>
    private void BootstrapperPlanComplete(object sender, PlanCompleteEventArgs e)
    {
      if (Hresult.Succeeded(e.Status))
      {
        this.MainViewModel.State = InstallationState.Applying;
        // Apply starts only after a successful plan and uses the window handle saved in Plan, or
        // zero when there is no view.
        BootstrapperBa.Model.Engine.Apply(this.hwnd);
      }
      else
      {
        this.MainViewModel.State = InstallationState.Failed;
      }
    }

    /// <summary>
    /// Bootstrapper ApplyComplete event handler.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">Instance of the event.</param>
    private void BootstrapperApplyComplete(object sender, ApplyCompleteEventArgs e)
    {
      this.MainViewModel.UpdateState(ViewState.Finish);

      this.MainViewModel.State = Hresult.Succeeded(e.Status) ? InstallationState.Applied : InstallationState.Failed;

      // A cancelled run is shown as failed even when the status code succeeded.
      this.MainViewModel.IsFailed = !Hresult.Succeeded(e.Status) || this.MainViewModel.Canceled;

      this.MainViewModel.ShowSocial = Hresult.Succeeded(e.Status) || (this.MainViewModel.Canceled &&
          (this.MainViewModel.RequestedAction == LaunchAction.Repair || this.MainViewModel.RequestedAction == LaunchAction.Uninstall));

      // Both flags hold the same value: true only when the engine reports a restart is required.
      this.MainViewModel.RestartRequested = this.MainViewModel.NeedRestart = e.Restart == ApplyRestart.RestartRequired;
    }

    /// <summary>
    /// Gets or sets a value indicating whether there is newer bundle already installed.
    /// </summary>
    public bool Downgrade
    {
      get
      {
        return this.downgrade;
      }

      set
      {
        if (this.downgrade != value)
        {
          this.downgrade = value;
          this.OnPropertyChanged("Downgrade");
        }
      }
    }

    /// <summary>
    /// Gets a value indicating whether product can be installed.
    /// </summary>
    public bool CanInstall
    {
      get
      {
        // Install is offered only when no newer bundle exists and the product was detected absent.
        return !this.Downgrade && this.MainViewModel.State == InstallationState.DetectedAbsent;
      }
    }

    /// <summary>
    /// Gets a value indicating whether product can be uninstalled.
    /// </summary>
    public bool CanUninstall
    {
      get
      {
        return !this.Downgrade && this.MainViewModel.State == InstallationState.DetectedPresent;
      }
    }

    /// <summary>
    /// Gets install command.
    /// </summary>
    public ICommand InstallCommand
    {
      get
      {
        // Each command is built once on first use and reused afterwards. Its CanExecute follows
        // the detected state.
        return this.installCommand ?? (this.installCommand = new RelayCommand(param =>
        {
          this.Plan(LaunchAction.Install);
          this.MainViewModel.UpdateState(ViewState.Progress);
        },
          param => this.MainViewModel.State == InstallationState.DetectedAbsent));
      }
    }

    /// <summary>
    /// Gets repair command.
    /// </summary>
    public ICommand RepairCommand
    {
      get
      {
        return this.repairCommand ?? (this.repairCommand = new RelayCommand(param =>
        {
          this.Plan(LaunchAction.Repair);
          this.MainViewModel.UpdateState(ViewState.Progress);
        },
          param => this.MainViewModel.State == InstallationState.DetectedPresent));
      }
    }

    /// <summary>
    /// Gets uninstall command.
    /// </summary>
    public ICommand UninstallCommand
    {
      get
      {
        return this.uninstallCommand ?? (this.uninstallCommand = new RelayCommand(param =>
        {
          this.Plan(LaunchAction.Uninstall);
          this.MainViewModel.UpdateState(ViewState.Progress);
        },
          param => this.MainViewModel.State == InstallationState.DetectedPresent));
      }
    }

   
    /// <summary>
    /// Bootstrapper DetectComplete event handler.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">Instance of the event.</param>
    private void BootstrapperDetectComplete(object sender, DetectCompleteEventArgs e)
    {
      // The command line is read before the state checks so InstallFolder is set before any
      // automatic plan.
      this.ParseCommandLine();

      if (Hresult.Succeeded(e.Status))
      {
        if (this.Downgrade)
        {
          this.MainViewModel.State = InstallationState.DetectedNewer;
        }
        else if (Display.Full != BootstrapperBa.Model.Command.Display)
        {
          // Automatically start plan for non-interactive UIs.
          BootstrapperBa.Model.Engine.Log(LogLevel.Verbose, "Invoking automatic plan for non-interactive mode.");
          // In silent or embedded modes, no user can click Install, so the action from the command
          // line is planned at once on the dispatcher thread.
          BootstrapperBa.Dispatcher.Invoke((Action)(() => this.Plan(BootstrapperBa.Model.Command.Action)), new object[0]);
        }

        this.MainViewModel.ShowSocial = CanUninstall;
      }
      else
      {
        this.MainViewModel.State = InstallationState.Failed;
      }

      // Signals completion even on failure, so a caller in WaitForDetect is released.
      this.MainViewModel.DetectCompleted();
    }

    /// <summary>
    /// Start execute phase.
    /// </summary>
    /// <param name="action">Launch action to plan.</param>
    private void Plan(LaunchAction action)
    {
        // The window handle is captured here for Apply; without a view it stays zero.
        this.hwnd = (object)BootstrapperBa.View == null ? IntPtr.Zero : new WindowInteropHelper((Window)BootstrapperBa.View).Handle;
        // The cancel flag is reset so a cancel from an earlier attempt does not abort this plan.
        this.MainViewModel.Canceled = false;
        this.MainViewModel.RequestedAction = action;
        BootstrapperBa.Model.Engine.Plan(action);

        this.MainViewModel.SubHeader = Resources.PreInstallViewModel_Installation_Progress;
        this.MainViewModel.ShowSocial = true;

        BootstrapperBa.Model.Engine.Log(LogLevel.Verbose, string.Format("Action requested: {0}", Enum.GetName(typeof(LaunchAction), action)));
    }

    /// <summary>
    /// Bootstrapper DetectPackageComplete event handler.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">Instance of the event.</param>
    private void BootstrapperDetectPackageComplete(object sender, DetectPackageCompleteEventArgs e)
    {
      // Only this one package decides whether the product counts as present or absent.
      if (e.PackageId.Equals("NTMPackageId", StringComparison.CurrentCultureIgnoreCase))
      {
        this.MainViewModel.State = e.State == PackageState.Present ? InstallationState.DetectedPresent : InstallationState.DetectedAbsent;
      }
    }

    /// <summary>
    /// Parse command line arguments.
    /// </summary>
    private void ParseCommandLine()
    {
      var args = BootstrapperBa.Model.Command.GetCommandLineArgs();

      foreach (var arg in args)
      {
        if (arg.StartsWith("InstallFolder=", StringComparison.InvariantCultureIgnoreCase))
        {
          // The split is limited to two parts so a value containing '=' stays whole. A relative
          // path is resolved against the current directory.
          var option = arg.Split(new[] { '=' }, 2);
          this.MainViewModel.InstallDirectory = System.IO.Path.Combine(Environment.CurrentDirectory, option[1]);
        }
      }
    }

    /// <summary>
    /// Bootstrapper DetectRelatedBundle event handler.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">Instance of the event.</param>
    private void BootstrapperDetectRelatedBundle(object sender, DetectRelatedBundleEventArgs e)
    {
      if (e.Operation == RelatedOperation.Downgrade)
      {
        this.Downgrade = true;
      }

      BootstrapperBa.Model.Engine.Log(LogLevel.Error, string.Format("Downgrade {0}", this.Downgrade.ToString()));
    }

    /// <summary>
    /// Bootstrapper DetectBegin event handler.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">Instance of the event.</param>
    private void BootstrapperDetectBegin(object sender, DetectBeginEventArgs e)
    {
      this.MainViewModel.State = InstallationState.Initializing;
    }

    /// <summary>
    /// Gets close command.
    /// </summary>
    public ICommand CloseCommand
    {
      get
      {
        return this.MainViewModel.CloseCommand;
      }
    }

    /// <summary>
    /// Gets or sets install directory.
    /// </summary>
    public string InstallDirectory
    {
      get
      {
        // The stored directory may contain engine variables; FormatString expands them for
        // display.
        return this.MainViewModel.Bootstrapper.Engine.FormatString(this.MainViewModel.InstallDirectory);
      }

      set
      {
        this.MainViewModel.InstallDirectory = value;
      }
    }

    /// <summary>
    /// Detect installed product and set correct subheader.
    /// </summary>
    internal void Detect()
    {
      // Detect blocks until DetectComplete has set Downgrade and the state, so the checks below
      // see the final values.
      this.MainViewModel.Bootstrapper.Engine.Detect();
      this.MainViewModel.WaitForDetect();

      BootstrapperBa.Model.Engine.Log(LogLevel.Error, string.Format("Downgrade {0}", this.Downgrade.ToString()));
      if (this.Downgrade)
      {
        // When a newer version exists, continuing is blocked and the maintenance header is shown
        // with the newer-version message.
        this.CanContinue = false;
        this.MainViewModel.SubHeader = Resources.PreInstallViewModel_Product_Maintenance;
        this.BlockMessage = string.Format(Resources.PreInstallViewModel_NewerVersion, this.MainViewModel.AppName);
      }
      else
      {
        this.SetCorrectSubheader();
      }
    }

    /// <summary>
    /// Set subheader for correct option (install or maintenance).
    /// </summary>
    public void SetCorrectSubheader()
    {
      if (this.CanInstall)
      {
        this.MainViewModel.SubHeader = Resources.PreInstallViewModel_Lisence_Agreement;
      }
      else if (this.CanUninstall)
      {
        this.MainViewModel.SubHeader = Resources.PreInstallViewModel_Product_Maintenance;
      }
    }
  }

}
