/*
 * Code-behind for the pre-install page: it loads the EULA into a rich text box as RTF and toggles
 * an options state in which the user edits the install directory. The IsInOptionsState dependency
 * property drives the subheader: entering options shows the directory caption, and leaving
 * restores the view model's usual subheader. The directory text box holds a scratch copy, filled
 * from the view model when options open and written back only by OK, so Cancel discards any edits.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;

namespace ValteMex.NTM.BootstrapperBA.Views
{
    /// <summary>
    /// Interaction logic for PreInstallView.xaml
    /// </summary>
    public partial class PreInstallView
    {
        public static readonly DependencyProperty IsInOptionsStateProperty =
             DependencyProperty.Register("IsInOptionsState", typeof(bool), typeof(PreInstallView), new UIPropertyMetadata(false, IsInOptionsStateChanged));
        public bool IsInOptionsState
        {
            get { return (bool)GetValue(IsInOptionsStateProperty); }
            set { SetValue(IsInOptionsStateProperty, value); }
        }

        public PreInstallView()
        {
            InitializeComponent();
            // The EULA resource string is turned into bytes with the system default encoding
            // before being parsed as RTF.
            var stream = new System.IO.MemoryStream(System.Text.Encoding.Default.GetBytes(ValteMex.NTM.BootstrapperBA.Resources.ValteMexGeneralEula));
            eulaContainer.Selection.Load(stream, System.Windows.DataFormats.Rtf);
        }

        /// <summary>
        /// Fires on every change of IsInOptionsState, including those made by the button handlers
        /// below.
        /// </summary>
        private static void IsInOptionsStateChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var v = sender as PreInstallView;
            if (v != null)
                v.SetSubheared((bool)args.NewValue);
        }

        public void SetSubheared(bool isInOptions)
        {
            if (isInOptions)
            {
                ((PreInstallViewModel)DataContext).MainViewModel.SubHeader = ValteMex.NTM.BootstrapperBA.Resources.PreInstallView_Installation_Directory;
            }
            else
            {
                ((PreInstallViewModel)DataContext).SetCorrectSubheader();
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Copies the current directory into the text box before options open, discarding any
            // earlier unsaved edit.
            InstallDir.Text = ((PreInstallViewModel)DataContext).InstallDirectory;
            IsInOptionsState = true;
        }

        private void BrowseBtnClick(object sender, RoutedEventArgs e)
        {
            var folderDialog = new FolderBrowserDialog
                {
                    ShowNewFolderButton = true,
                    Description = ValteMex.NTM.BootstrapperBA.Resources.PreInstallView_BrowseCaption,
                    SelectedPath = InstallDir.Text,
                };

            // The text box changes only when the dialog is confirmed; the view model is untouched
            // until OK.
            if (folderDialog.ShowDialog() == DialogResult.OK)
            {
                InstallDir.Text = folderDialog.SelectedPath;
            }
        }

        private void CancelBtnClick(object sender, RoutedEventArgs e)
        {
            // Leaves options without writing the text box back, so the directory stays as it was.
            IsInOptionsState = false;
        }

        private void OKBtnClick(object sender, RoutedEventArgs e)
        {
            ((PreInstallViewModel)DataContext).InstallDirectory = InstallDir.Text;
            // Saves the directory first, then leaves options, which restores the normal subheader.
            IsInOptionsState = false;
        }
    }
}
