using System.ComponentModel;
using System.Configuration.Install;


namespace ValteMex.NTM.JobSchedulingWindowsService
{
    [RunInstaller(true)]
    public partial class ProjectInstaller : Installer
    {
        /// <summary>
        /// Found by the installer through RunInstaller; registers ElroZa as an automatic
        /// LocalSystem service.
        /// </summary>
        public ProjectInstaller()
        {
            InitializeComponent();
        }
    }
}
