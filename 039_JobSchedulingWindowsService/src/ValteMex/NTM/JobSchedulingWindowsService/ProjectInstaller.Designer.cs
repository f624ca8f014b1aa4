namespace ValteMex.NTM.JobSchedulingWindowsService
{
    partial class ProjectInstaller
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ElroZaProcessInstaller = new System.ServiceProcess.ServiceProcessInstaller();
            this.ElroZaInstaller = new System.ServiceProcess.ServiceInstaller();
            // 
            // ElroZaProcessInstaller
            // 
            this.ElroZaProcessInstaller.Account = System.ServiceProcess.ServiceAccount.LocalSystem;
            this.ElroZaProcessInstaller.Password = null;
            this.ElroZaProcessInstaller.Username = null;
            // 
            // ElroZaInstaller
            // 
            this.ElroZaInstaller.Description = "Executes network discovery jobs and calculates network topology.";
            this.ElroZaInstaller.DisplayName = "ValteMex Network Topology Job Scheduler";
            this.ElroZaInstaller.ServiceName = "ElroZa";
            this.ElroZaInstaller.StartType = System.ServiceProcess.ServiceStartMode.Automatic;
            // 
            // ProjectInstaller
            // 
            this.Installers.AddRange(new System.Configuration.Install.Installer[] {
            this.ElroZaProcessInstaller,
            this.ElroZaInstaller});

        }

        #endregion

        private System.ServiceProcess.ServiceProcessInstaller ElroZaProcessInstaller;
        private System.ServiceProcess.ServiceInstaller ElroZaInstaller;
    }
}
