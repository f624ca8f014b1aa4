namespace ValteMex.NTM.BootstrapperBA
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Input;
    using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

    /// <summary>
    /// View model for progress view.
    /// </summary>
    public class ProgressViewModel : PropertyBase
    {
        /// <summary>
        /// Maps each package that plans an execute action to its position in the plan. It is
        /// cleared at PlanBegin so a second plan starts again from zero.
        /// </summary>
        private readonly Dictionary<string, int> executingPackageOrderIndex;
        private int progress;
        /// <summary>
        /// Cache and execute percentages are kept apart so each phase can report its own 0 to 100
        /// and Progress can be combined from both.
        /// </summary>
        private int cacheProgress;
        private int executeProgress;
        private string message;
        /// <summary>
        /// Gets mainViewModel
        /// </summary>
        public MainViewModel MainViewModel { get; private set; }

        /// <summary>
        /// Cancel command.
        /// </summary>
        public ICommand CancelCommand
        {
            get
            {
                return MainViewModel.CancelCommand;
            }
        }

        /// <summary>
        /// Installation progress in percent.
        /// </summary>
        public int Progress
        {
            get
            {
                return this.progress;
            }

            set
            {
                if (this.progress != value)
                {
                    this.progress = value;
                    this.OnPropertyChanged("Progress");
                }
            }
        }

        /// <summary>
        /// Installation progress message.
        /// </summary>
        public string Message
        {
            get
            {
                return this.message;
            }

            set
            {
                if (this.message != value)
                {
                    this.message = value;
                    this.OnPropertyChanged("Message");
                }
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ProgressViewModel"/> class.
        /// </summary>
        /// <param name="mainViewModel">Instance of main view model.</param>
        public ProgressViewModel(MainViewModel mainViewModel)
        {
            this.MainViewModel = mainViewModel;
            this.Message = Resources.ProgressViewModel_Initializization;
            this.executingPackageOrderIndex = new Dictionary<string, int>();

            // Watches for the Canceled change so the message switches to the cancelling text as
            // soon as the user cancels.
            this.MainViewModel.PropertyChanged += this.MainViewModelPropertyChanged;

            // All engine callbacks are subscribed here and never removed, so this view model must
            // live as long as the bootstrapper.
            BootstrapperBa.Model.Bootstrapper.ExecuteMsiMessage += this.ExecuteMsiMessage;
            BootstrapperBa.Model.Bootstrapper.ExecuteProgress += this.ApplyExecuteProgress;
            BootstrapperBa.Model.Bootstrapper.ExecutePackageBegin += this.BootstrapperExecutePackageBegin;
            BootstrapperBa.Model.Bootstrapper.CachePackageBegin += this.BootstrapperCachePackageBegin;
            BootstrapperBa.Model.Bootstrapper.PlanBegin += this.PlanBegin;
            BootstrapperBa.Model.Bootstrapper.PlanPackageComplete += this.PlanPackageComplete;
            BootstrapperBa.Model.Bootstrapper.Progress += this.ApplyProgress;
            BootstrapperBa.Model.Bootstrapper.CacheAcquireProgress += this.CacheAcquireProgress;
            BootstrapperBa.Model.Bootstrapper.CacheComplete += this.CacheComplete;
            BootstrapperBa.Model.Bootstrapper.ApplyComplete += this.BootstrapperApplyComplete;
        }
        /// <summary>
        /// Handles the PropertyChanged event of the MainViewModel control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void MainViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals("Canceled", StringComparison.InvariantCultureIgnoreCase))
            {
                this.Message = Resources.ProgressViewModel_Cancelling;
            }
        }

        /// <summary>
        /// Bootstrapper CachePackageBegin event handler.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">Instance of the event.</param>
        private void BootstrapperCachePackageBegin(object sender, CachePackageBeginEventArgs e)
        {
            // Engine callbacks can arrive off the UI thread, so the shared fields and the cancel
            // check are updated under this instance's lock.
            lock (this)
            {
                if (e.PackageId.Equals("Netfx35Web", StringComparison.InvariantCultureIgnoreCase))
                {
                    this.Message = Resources.ProgressViewModel_Downloading_NET;
                }

                // Returning Cancel from a begin or progress callback is how a user cancel reaches
                // the engine; without it the engine would continue after Cancel is pressed.
                e.Result = this.MainViewModel.Canceled ? Result.Cancel : Result.Ok;
            }
        }

        /// <summary>
        /// Bootstrapper ExecutePackageBegin event handler.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">Instance of the event.</param>
        private void BootstrapperExecutePackageBegin(object sender, ExecutePackageBeginEventArgs e)
        {
            lock (this)
            {
                if (e.PackageId.Equals("Netfx35Web", StringComparison.InvariantCultureIgnoreCase))
                {
                    this.Message = Resources.ProgressViewModel_Installing_NET;
                }
                else if (e.PackageId.Equals("SQLCE35x86", StringComparison.InvariantCultureIgnoreCase) ||
                         e.PackageId.Equals("SQLCE35x64", StringComparison.InvariantCultureIgnoreCase))
                {
                    this.Message = Resources.ProgressViewModel_Installing_SQLCE;
                }

                e.Result = this.MainViewModel.Canceled ? Result.Cancel : Result.Ok;
            }
        }

        /// <summary>
        /// Bootstrapper ApplyComplete event handler.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">Instance of the event.</param>
        private void BootstrapperApplyComplete(object sender, ApplyCompleteEventArgs e)
        {
            this.MainViewModel.SubHeader = Resources.ProgressViewModel_Setup_Completed;
        }

        /// <summary>
        /// Bootstrapper PlanBegin event handler.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">Instance of the event.</param>
        private void PlanBegin(object sender, PlanBeginEventArgs e)
        {
            lock (this)
            {
                this.executingPackageOrderIndex.Clear();
                e.Result = this.MainViewModel.Canceled ? Result.Cancel : Result.Ok;
            }
        }

        /// <summary>
        /// Bootstrapper PlanPackageComplete event handler.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">Instance of the event.</param>
        private void PlanPackageComplete(object sender, PlanPackageCompleteEventArgs e)
        {
            // Only packages that actually execute are indexed. Add throws on a duplicate package
            // id, so this relies on PlanBegin clearing the map before each plan.
            if (ActionState.None != e.Execute)
            {
                lock (this)
                {
                    this.executingPackageOrderIndex.Add(e.PackageId, this.executingPackageOrderIndex.Count);
                }
            }
        }

        /// <summary>
        /// Bootstrapper ExecuteMsiMessage event handler.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">Instance of the event.</param>
        private void ExecuteMsiMessage(object sender, ExecuteMsiMessageEventArgs e)
        {
            lock (this)
            {
                // The MSI message text replaces any package-specific message set at
                // ExecutePackageBegin.
                this.Message = e.Message;
                e.Result = this.MainViewModel.Canceled ? Result.Cancel : Result.Ok;
            }
        }

        /// <summary>
        /// Bootstrapper Progress event handler.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">Instance of the event.</param>
        private void ApplyProgress(object sender, ProgressEventArgs e)
        {
            lock (this)
            {
                e.Result = this.MainViewModel.Canceled ? Result.Cancel : Result.Ok;
            }
        }

        /// <summary>
        /// Bootstrapper CacheAcquireProgress event handler.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">Instance of the event.</param>
        private void CacheAcquireProgress(object sender, CacheAcquireProgressEventArgs e)
        {
            lock (this)
            {
                this.cacheProgress = e.OverallPercentage;
                // A layout run only caches, so the cache percentage alone is the whole progress.
                // Otherwise cache and execute each count for half: cache 60 and execute 0 give 30.
                this.Progress = (this.cacheProgress + this.executeProgress) / (BootstrapperBa.Model.Command.Action == LaunchAction.Layout ? 1 : 2);
                e.Result = this.MainViewModel.Canceled ? Result.Cancel : Result.Ok;
            }
        }

        /// <summary>
        /// Bootstrapper CacheComplete event handler.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">Instance of the event.</param>
        private void CacheComplete(object sender, CacheCompleteEventArgs e)
        {
            lock (this)
            {
                // Caching is forced to a full 100 here, so execute progress then moves the bar
                // from 50 to 100.
                this.cacheProgress = 100;
                this.Progress = (this.cacheProgress + this.executeProgress) / (BootstrapperBa.Model.Command.Action == LaunchAction.Layout ? 1 : 2);
            }
        }

        /// <summary>
        /// Bootstrapper ExecuteProgress event handler.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">Instance of the event.</param>
        private void ApplyExecuteProgress(object sender, ExecuteProgressEventArgs e)
        {
            lock (this)
            {
                this.executeProgress = e.OverallPercentage;
                // This always divides by 2, unlike the cache handlers; with cache at 100 and
                // execute at 40 the result is 70.
                this.Progress = (this.cacheProgress + this.executeProgress) / 2;
                if (BootstrapperBa.Model.Command.Display == Display.Embedded)
                {
                    // When embedded in a parent bundle, progress is also forwarded to the parent:
                    // the current package percentage and the combined overall value.
                    BootstrapperBa.Model.Engine.SendEmbeddedProgress(e.ProgressPercentage, this.Progress);
                }

                e.Result = this.MainViewModel.Canceled ? Result.Cancel : Result.Ok;
            }
        }
    }
}
