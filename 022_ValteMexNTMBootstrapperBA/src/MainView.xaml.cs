/*
 * Window whose data context is a MainViewModel supplied to its constructor. While ProgressView is
 * visible, any close attempt is refused and turned into a request on the view model's cancel
 * command. After the window closes, its dispatcher is shut down.
 */
using System;
using System.ComponentModel;
using System.Windows.Input;

namespace ValteMex.NTM.BootstrapperBA {
    /// <summary>
    /// Interaction logic for MainView.xaml
    /// </summary>
    public partial class MainView : System.Windows.Window {
        /// <summary>
        /// Taken from the view model in the constructor. It stays null when only the parameterless
        /// constructor runs, which OnClosing checks for.
        /// </summary>
        private ICommand cancelCommand = null;

        public MainView() {
            InitializeComponent();
        }

        public MainViewModel ViewModel { get; private set; }
        public MainView(MainViewModel mainViewModel)
            : this() {
            // Setting DataContext makes the XAML bindings resolve against the view model; the same
            // object is kept in ViewModel for OnClosing.
            this.DataContext = mainViewModel;
            this.ViewModel = mainViewModel;
            this.cancelCommand = mainViewModel.CancelCommand;
        }

        protected override void OnClosing(CancelEventArgs e) {
            if (ProgressView.IsVisible) {
                // The close is refused even when a cancel is issued, so the window stays open
                // while progress is shown.
                e.Cancel = true;
                // closing of the page using [x] button doesn't invoke 
                // ViewModel.CancelCommand event, execute it there as well
                if (!this.ViewModel.Canceled && cancelCommand != null
                    && cancelCommand.CanExecute(null)) {
                    cancelCommand.Execute(null);
                }
            } else {
                base.OnClosing(e);
            }
        }

        protected override void OnClosed(EventArgs e) {
            // Ends this window's Dispatcher message loop once the window has closed.
            this.Dispatcher.InvokeShutdown();
        }
    }

}
