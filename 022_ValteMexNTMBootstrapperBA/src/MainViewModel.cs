/*
 * Holds the top-level state behind the installer window: which of the pre-install, progress and
 * finish pages is shown, the header texts, cancel and restart flags, and the close and cancel
 * commands. The constructor turns the three launch checks from BootstrapperBa into a subheader, a
 * block message and PreInstallViewModel.CanContinue, then creates the three page view models, each
 * given a back reference to this one. Detection is synchronised across threads: Detect raises a
 * flag, DetectCompleted clears it and pulses a monitor, and WaitForDetect blocks on that monitor.
 * Several members read the static BootstrapperBa.Model and View, so Model must be set before
 * construction and View before the commands run.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace ValteMex.NTM.BootstrapperBA
{
	public class MainViewModel : PropertyBase
	{
        private bool canceled;
        private bool isPreinstall;
        private bool isProgress;
        private bool isFinish;
        private bool showSocial;

        private ICommand cancelCommand;
        private ICommand closeCommand;

        private bool detectInProgress = false;

        private List<string> listOfOS;

        /// <summary>
        /// .cctr.
        /// </summary>
        /// <param name="bootstrapper">Object do aplikacji BA.</param>
        public MainViewModel(BootstrapperApplication bootstrapper, bool versionsFit, bool privilegesFit, bool ntmRunning)
        {
            // Later checks overwrite earlier ones, so the NTM-running text wins over the
            // permission text, which wins over the OS text; e.g. failing both the version and the
            // privilege check shows the permission subheader.
            if (!versionsFit)
                SubHeader = Resources.MainViewModel_Operating_System_Validation;

            if(!privilegesFit)
                SubHeader = Resources.MainViewModel_MainViewModel_Permission;

            if (ntmRunning)
                SubHeader = Resources.MainViewModel_MainViewModel_NTMRunning;

            // The OS list shows only when privileges pass but the version fails, so a non-admin on
            // an unsupported OS sees no list.
            ShowOS = privilegesFit && !versionsFit;

            // Reads the static Model, which BootstrapperBa.Run assigns before creating this view
            // model.
            AppName = BootstrapperBa.Model.AppName;
            NeedRun = true;
            ShowSocial = false;
            RequestedAction = LaunchAction.Unknown;

            Bootstrapper = bootstrapper;

            ProgressViewModel = new ProgressViewModel(this);
            PreInstallViewModel = new PreInstallViewModel(this, GetBlockMessage(versionsFit, privilegesFit, ntmRunning))
            {
                CanContinue = versionsFit && privilegesFit && !ntmRunning
            };
            FinishViewModel = new FinishViewModel(this);

            // Every run starts on the pre-install page.
            UpdateState(ViewState.PreInstall);
            // Automatic restart is possible only if the shutdown privilege could be enabled here.
            CanAutomaticallyRestart = SetRestartPrivileges();
        }

        /// <summary>
        /// Priority runs the opposite way to the subheader's: OS version first, then privileges,
        /// then the running client. Failing both the version and the privilege check gives the OS
        /// message here but the permission subheader. With every check passing, it returns the
        /// Unkonwn resource.
        /// </summary>
        private string GetBlockMessage(bool versionsFit, bool privilegesFit, bool ntmRunning)
        {
            if(!versionsFit)
                return string.Format(Resources.PreInstallViewModel_OSValidation, AppName);
            if (!privilegesFit)
                return Resources.PreInstallViewModel_PreInstallViewModel_AdminAccountRequiered;
            if (!ntmRunning)
                return Resources.MainViewModel_GetBlockMessage_Unkonwn;
            else return Resources.MainViewModel_GetBlockMessage_NTMRunning;
        }

		public PreInstallViewModel PreInstallViewModel { get; private set; }
		public ProgressViewModel ProgressViewModel { get; private set; }
        public FinishViewModel FinishViewModel { get; private set; }
        public BootstrapperApplication Bootstrapper { get; private set; }
        public InstallationState State { get; set; }
        public bool NeedRun { get; set; }
        public bool IsFailed { get; set; }
        public bool NeedRestart { get; set; }
        public bool RestartRequested { get; set; }
        public bool CanAutomaticallyRestart { get; set; }
        public LaunchAction RequestedAction { get; set; }
        public string Header { get {
            return string.Format(Resources.Header_Steup, AppName);
        } }

        public bool ShowOS { get; private set; }

        /// <summary>
        /// Created on first access, so Run can AddRange into it before any view binds.
        /// </summary>
        public List<string> ListOfOS //будет загружаться при проверке допустимости системы
        {
            get
            {
                if (listOfOS == null)
                    listOfOS = new List<string>();
                return listOfOS;
            }
        }

        public ICommand CloseCommand
		{
			get
			{
				// Built once and cached, so every binding shares the same command instance.
				if (this.closeCommand == null)
					closeCommand = new RelayCommand(
						(object param) => 
						{
                            BootstrapperBa.Model.Engine.Log(LogLevel.Verbose, string.Format("Installation close requested"));

						    // Restart takes priority over launching the main app, and the two
						    // never both happen; the window closes in every case.
						    if (NeedRestart && CanAutomaticallyRestart)
						    {
						        BootstrapperBa.Model.RequestRestart();
						    }
						    else if (NeedRun && IsEval && (RequestedAction == LaunchAction.Install || RequestedAction == LaunchAction.Repair))
						    {
						        if (!Canceled) BootstrapperBa.Model.RunMainApp();
						    }

						    BootstrapperBa.View.Close();
						},
						(object param) => true);

				return closeCommand;
			}
		}

		public ICommand CancelCommand
		{
			get
			{
				if (this.cancelCommand == null)
					cancelCommand = new RelayCommand(
						(object param) => 
						{
                            // Canceled becomes true only on Yes; answering No resets an earlier
                            // Yes back to false.
                            lock (this)
                            {
                                BootstrapperBa.Model.Engine.Log(LogLevel.Verbose, string.Format("Installation cancel requested"));
                                Canceled = MessageBoxResult.Yes == MessageBox.Show(BootstrapperBa.View, Resources.MainViewModel_Cancel, AppName, MessageBoxButton.YesNo, MessageBoxImage.Hand);
                            }
                        },
						(object param) => true);

				return cancelCommand;
			}
		}

		public bool CancelEnabled
		{
			// Always true, because the cancel command's predicate returns true.
			get { return this.CancelCommand.CanExecute(this); }
		}
		
		public bool Canceled
		{
			get { return canceled; }
			set
			{
				// Raises PropertyChanged only on a real change.
				if (canceled != value)
				{
					canceled = value;
					OnPropertyChanged("Canceled");
				}
			}
		}

        public string InstallDirectory
        {
            get { return BootstrapperBa.Model.InstallDirectory; }
            set
            {
                // Stores the value on the shared Model and notifies only when it differs.
                if (BootstrapperBa.Model.InstallDirectory != value)
                {
                    BootstrapperBa.Model.InstallDirectory = value;
                    OnPropertyChanged("InstallDirectory");
                }
            }
        }

        public InstallationState PreApplyState { get; set; }

        private string appName = string.Empty;

        public string AppName
        {
            get { return appName; }
            set
            {
                // Skips both the assignment and the notification when the name is unchanged.
                if (appName.Equals(value)) return;
                appName = value;
                OnPropertyChanged("AppName");
            }
        }

        public bool IsPreInstall
        {
            get { return isPreinstall; }
            set
            {
                // Unlike Canceled, these page flags notify on every set, even when the value stays
                // the same.
                isPreinstall = value;
                OnPropertyChanged("IsPreInstall");
            }
        }

        public bool IsProgress
        {
            get { return isProgress; }
            set
            {
                isProgress = value;
                OnPropertyChanged("IsProgress");
            }
        }

        public bool IsFinish
        {
            get { return isFinish; }
            set
            {
                isFinish = value;
                OnPropertyChanged("IsFinish");
            }
        }

        public bool ShowSocial
        {
            get { return showSocial; }
            set
            {
                showSocial = value;
                OnPropertyChanged("ShowSocial");
            }
        }

        public void Detect()
        {
            // The flag is raised before detection starts, so a WaitForDetect call made right after
            // sees it.
            detectInProgress = true;
            this.PreInstallViewModel.Detect();
        }

        public void UpdateState(ViewState currentState)
        {
            // Exactly one of the three page flags ends up true.
            IsPreInstall = (currentState == ViewState.PreInstall);
            IsProgress = (currentState == ViewState.Progress);
            IsFinish = (currentState == ViewState.Finish);
        }

        private string message = string.Empty;

        public string Message
        {
            get { return message; }
            set
            {
                if (message == value) return;
                message = value;
                OnPropertyChanged("Message");
            }
        }

        private string subHeader = string.Empty;

        public string SubHeader
        {
            get { return subHeader; }
            set
            {
                if (subHeader == value) return;
                subHeader = value;
                OnPropertyChanged("SubHeader");
            }
        }

        public bool IsEval { get; set; }

        private object detectLock = new object();

        internal void DetectCompleted()
        {
            // Clears the flag, then wakes every thread blocked in WaitForDetect.
            detectInProgress = false;
            lock (detectLock)
                Monitor.PulseAll(detectLock);
        }

        internal void WaitForDetect()
        {
            // Returns at once if detection already finished; otherwise waits until pulsed or until
            // 5000 ms pass, whichever comes first.
            if (detectInProgress)
            {
                lock (detectLock)
                    Monitor.Wait(detectLock, 5000);
            }
        }

        /// <summary>
        /// Returns true when enabling the shutdown privilege succeeds; any exception is logged and
        /// reported as false.
        /// </summary>
        private bool SetRestartPrivileges()
        {
            try
            {
                Privileges.EnablePrivilege(SecurityEntity.SeShutdownName);
                return true;
            }
            catch (Exception ex)
            {
                Bootstrapper.Engine.Log(LogLevel.Error, string.Format("Can't set privileges. {0}", ex.ToString()));
                return false;
            }

            
        }

	}
}
