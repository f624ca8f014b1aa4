/*
 * Code-behind for a WPF user control loaded from ProgressView.xaml; MainView checks whether it is
 * visible to decide whether closing is allowed.
 */
using System.Windows;
using System.Windows.Controls;

namespace ValteMex.NTM.BootstrapperBA.Views {
    /// <summary>
    /// Interaction logic for ProgressView.xaml
    /// </summary>
    public partial class ProgressView : System.Windows.Controls.UserControl {
        public ProgressView() {
            InitializeComponent();
        }
    }
}
