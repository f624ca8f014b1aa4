/*
 * Code-behind for a WPF user control; InitializeComponent loads its content from FinishView.xaml.
 */
using System.Windows;
using System.Windows.Controls;

namespace ValteMex.NTM.BootstrapperBA.Views {
    /// <summary>
    /// Interaction logic for FinishView.xaml
    /// </summary>
    public partial class FinishView : System.Windows.Controls.UserControl {
        public FinishView() {
            InitializeComponent();
        }
    }
}
