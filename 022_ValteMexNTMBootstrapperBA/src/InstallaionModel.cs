/*
 * Wraps the Burn bootstrapper application and its engine for the rest of the UI. It exposes the
 * bundle name, command and engine, reads and writes the install-folder variable, and runs the
 * post-setup actions of launching the main program, rebooting and opening the log.
 */
using System;
using System.IO;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Microsoft.Win32;

namespace ValteMex.NTM.BootstrapperBA
{
    public class InstallaionModel
    {
        private const string BurnBundleInstallDirectoryVariable = "InstallFolder";
        private const string MainApplicationName = "ValteMex.NTM.Client.exe";
        // ReSharper disable once UnusedMember.Local
        private const string AipApplicationName = "ValteMex.Net.ApplicationImprovementProgramConfig.exe";
        // ReSharper disable once UnusedMember.Local
        private const string SwLicRegApplicationName = "SWLicReg.exe";

        public InstallaionModel(BootstrapperApplication bootstrapper)
        {
            // Must be assigned before the next line, because Engine reads Bootstrapper.Engine.
            Bootstrapper = bootstrapper;
            AppName = Engine.StringVariables["WixBundleName"];
        }

        public string AppName { get; private set; }
        public BootstrapperApplication Bootstrapper { get; private set; }

        public Command Command
        {
            get { return Bootstrapper.Command; }
        }

        public Engine Engine
        {
            get { return Bootstrapper.Engine; }
        }

        public int Result { get; set; }

        public string InstallDirectory
        {
            get
            {
                // Returns null when the variable is not defined, instead of indexing a missing
                // name.
                if (!Engine.StringVariables.Contains(BurnBundleInstallDirectoryVariable))
                {
                    return null;
                }
                return Engine.StringVariables[BurnBundleInstallDirectoryVariable];
            }
            set
            {
                var currentValue = Engine.StringVariables[BurnBundleInstallDirectoryVariable];
                // Compares ignoring case; the variable is written and the change logged only when
                // the value really differs.
                if (!currentValue.Equals(value, StringComparison.InvariantCultureIgnoreCase))
                {
                    Engine.Log(LogLevel.Verbose, string.Format("Instalation foder changed: {0}=>{1}", currentValue, value));
                    Engine.StringVariables[BurnBundleInstallDirectoryVariable] = value;
                }
            }
        }

        public void RunMainApp()
        {
            // On a 64-bit OS this reads under Wow6432Node, the 32-bit registry view. The result is
            // null when the key or value is absent.
            var pathToMainApp = (string)Registry.GetValue(
                string.Format(@"HKEY_LOCAL_MACHINE\SOFTWARE\{0}ValteMex\Network Topology Mapper", Environment.Is64BitOperatingSystem ? @"Wow6432Node\" : string.Empty),
                "InstallRoot", 
                null);

            // Without a registry value, falls back to the install folder, with engine variable
            // references expanded by FormatString.
            var filePath = Path.Combine(string.IsNullOrEmpty(pathToMainApp) ? Engine.FormatString(InstallDirectory) : pathToMainApp , MainApplicationName);

            // Does nothing when the executable is not found.
            if (File.Exists(filePath))
            {
                System.Diagnostics.Process.Start(filePath);
            }
        }

        public void RequestRestart()
        {
            // Messages from the reboot helper are written to the engine log at error level.
            RebootHelper.Reboot(s => Bootstrapper.Engine.Log(LogLevel.Error, s));
        }

        public void OpenLog()
        {
            // The log path is expanded through the engine, and the file is opened in Notepad only
            // if it exists.
            var logFile = Engine.FormatString(Engine.StringVariables["WixBundleLog"]);
            if (File.Exists(logFile))
            {
                System.Diagnostics.Process.Start("notepad.exe", logFile);
            }
        }
    }
}
