/*
 * Backs the final page of the setup wizard by turning state held in the shared MainViewModel into
 * display strings, visibility flags and commands. Nothing is refreshed until MainViewModel raises
 * PropertyChanged for IsFinish. That handler then checks the license, copies the evaluation flag
 * back into MainViewModel, and raises change notifications so bindings re-read the status
 * properties. The license check reads product name, version, license version and build time from
 * Burn engine variables, and any exception yields null, which counts as not evaluation.
 */
using System;
using System.ComponentModel;
using System.Windows.Input;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using ValteMex.Licensing.Framework;
using ValteMex.Licensing.Framework.Interfaces;

namespace ValteMex.NTM.BootstrapperBA
{
    public class FinishViewModel : PropertyBase
    {
        /// <summary>
        /// Created on the first read of OpenLogs and reused after that.
        /// </summary>
        private ICommand openLogs;
        /// <summary>
        /// Stays false until the first IsFinish notification; ShowRun reads it.
        /// </summary>
        private bool isEval;

        public MainViewModel MainViewModel { get; private set; }

        public FinishViewModel(MainViewModel mainViewModel)
        {
            MainViewModel = mainViewModel;
            this.MainViewModel.PropertyChanged += MainViewModelPropertyChanged;
        }

        void MainViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The comparison ignores case, and every other property change is ignored.
            if (!e.PropertyName.Equals("IsFinish", StringComparison.InvariantCultureIgnoreCase))
            {
                return;
            }
            // The license is looked up again on each IsFinish notification, before the
            // notifications below, so ShowRun and MainViewModel.IsEval see the new value.
            isEval = IsEvaluationLicense();
            MainViewModel.IsEval = isEval;
            OnPropertyChanged("IsFailed");
            OnPropertyChanged("NeedRun");
            OnPropertyChanged("NeedRestart");
            OnPropertyChanged("RestartRequested");
            OnPropertyChanged("FailureDetails");
            OnPropertyChanged("Message");
            OnPropertyChanged("RunAppMessage");
            OnPropertyChanged("ShowRun");
            OnPropertyChanged("ShowRestartNow");
            OnPropertyChanged("ShowCanNotRestart");
        }
      
        public ICommand CloseCommand
        {
            get
            {
                return this.MainViewModel.CloseCommand;
            }
        }

        public ICommand OpenLogs
        {
            get
            {
                // The command can always execute and opens the bundle log through the static
                // installation model.
                return openLogs ?? (openLogs = new RelayCommand(param => BootstrapperBa.Model.OpenLog(), param => true));
            }
        }

        public bool ShowRun
        {
            get
            {
                // For example, an evaluation license with an Uninstall action gives false, and a
                // non-evaluation license with Install also gives false.
                return isEval && (MainViewModel.RequestedAction == LaunchAction.Install || MainViewModel.RequestedAction == LaunchAction.Repair);
            }
        }

        public string RunAppMessage
        {
            get
            {
                return string.Format(Resources.FinishViewModel_RunApp, MainViewModel.AppName);
            }
        }

        public string FailureDetails
        {
            get
            {
                // Cancellation takes precedence over any message, and a blank or whitespace-only
                // MainViewModel.Message falls back to the unknown-exception text.
                return
                    string.Format(Resources.FinishViewModel_Error,
                                  this.MainViewModel.Canceled
                                      ? Resources.FinishViewModel_Aborted
                                      : (string.IsNullOrWhiteSpace(this.MainViewModel.Message) 
                                      ? Resources.FinishViewModel_Unknown_exception : this.MainViewModel.Message));
            }
        }

        public string Message
        {
            get
            {
                // Only Install, Uninstall and Repair have success texts; any other action falls
                // through to the failed or cancelled message even when nothing failed.
                if (!this.MainViewModel.IsFailed)
                {
                    switch (MainViewModel.RequestedAction)
                    {
                        case LaunchAction.Install:

                            return string.Format(Resources.FinishViewModel_Message_CompletedSuccessfuly, MainViewModel.AppName);

                        case LaunchAction.Uninstall:

                            return string.Format(Resources.FinishViewModel_Message_UninstalledSuccessfuly, MainViewModel.AppName);

                        case LaunchAction.Repair:

                            return string.Format(Resources.FinishViewModel_MaintenanceCompletedSuccessfuly, MainViewModel.AppName);
                    }
                }

                // A failure that was not a cancellation reports setup failed; otherwise the
                // cancelled text is returned.
                if (!this.MainViewModel.Canceled)
                {
                    return string.Format(Resources.FinishViewModel_Message_Setup_Failed, MainViewModel.AppName);
                }

                return string.Format(Resources.FinishViewModel_Message_SeteupCancelled, MainViewModel.AppName);
            }
        }

        public bool IsFailed
        {
            get
            {
                return MainViewModel.IsFailed;
            }
            set
            {
                // Returns early when the value is unchanged, so no redundant notification is
                // raised; NeedRun and NeedRestart follow the same pattern.
                if (this.MainViewModel.IsFailed == value)
                {
                    return;
                }
                this.MainViewModel.IsFailed = value;
                this.OnPropertyChanged("IsFailed");
            }
        }

        public bool NeedRun
        {
            get
            {
                return MainViewModel.NeedRun;
            }
            set
            {
                if (this.MainViewModel.NeedRun == value)
                {
                    return;
                }
                this.MainViewModel.NeedRun = value;
                this.OnPropertyChanged("NeedRun");
            }
        }

        public bool NeedRestart
        {
            get
            {
                return MainViewModel.NeedRestart;
            }
            set
            {
                if (this.MainViewModel.NeedRestart == value)
                {
                    return;
                }
                this.MainViewModel.NeedRestart = value;
                this.OnPropertyChanged("NeedRestart");
            }
        }

        public bool RestartRequested
        {
            get
            {
                return MainViewModel.RestartRequested;
            }
        }

        public bool RestartPossible
        {
            get
            {
                return MainViewModel.CanAutomaticallyRestart;
            }
        }

        /// <summary>
        /// ShowRestartNow and ShowCanNotRestart are never both true: when a restart is requested
        /// exactly one is set, and when none is requested both are false.
        /// </summary>
        public bool ShowRestartNow
        {
            get
            {
                return RestartRequested && RestartPossible;
            }
        }

        public bool ShowCanNotRestart
        {
            get
            {
                return RestartRequested && !RestartPossible;
            }
        }

        /// <summary>
        /// A missing license (null) reports false; only the Evaluation and EvalExtension types
        /// report true.
        /// </summary>
        private bool IsEvaluationLicense()
        {
            var licen = GetLicense();
            if (licen == null)
            {
                return false;   
            }
            return licen.LicenseType == LicenseType.Evaluation || licen.LicenseType == LicenseType.EvalExtension;
        }

        private IProductLicense GetLicense()
        {
            try
            {
                var licenseManager = ValteMex.Licensing.Framework.LicenseManager.GetInstance();
                // RoundtripKind keeps the time kind of an ISO 8601 value. A missing or unparsable
                // BuildTime throws and ends in the catch below.
                var dataTime = DateTime.Parse(BootstrapperBa.Model.Engine.StringVariables["BuildTime"], null, System.Globalization.DateTimeStyles.RoundtripKind);
        
                // The casts of the engine variables throw if a variable is missing or of another
                // type, which also leads to the catch.
                var productLicense = licenseManager.GetLicense(BootstrapperBa.Model.Engine.StringVariables["LicenseProductName"],
                                                        (Version)BootstrapperBa.Model.Engine.VersionVariables["ProductVersion"],
                                                        string.Empty,
                                                        (int)BootstrapperBa.Model.Engine.NumericVariables["LicenseVersion"],
                                                        dataTime,
                                                        false,
                                                        false);

                BootstrapperBa.Model.Engine.Log(LogLevel.Error, string.Format("License type: {0}", productLicense.LicenseType.ToString()));
                return productLicense;
                
            }
            catch (Exception ex)
            {
                // Every failure is logged with the full exception, and the method returns null.
                BootstrapperBa.Model.Engine.Log(LogLevel.Error, string.Format("Failed to get license. Exception: {0}", ex.ToString()));
            }
            return null;
        }
    }
}
