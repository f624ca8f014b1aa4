/*
 * Constructs the progress view model, keeping a reference to the MainViewModel that creates it.
 */
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace ValteMex.NTM.BootstrapperBA
{
    public partial class ProgressViewModel : PropertyBase
    {
        #region Constructor

        public ProgressViewModel(MainViewModel mainVM)
        {
            MainViewModel = mainVM;
        }

        #endregion
    }
}
