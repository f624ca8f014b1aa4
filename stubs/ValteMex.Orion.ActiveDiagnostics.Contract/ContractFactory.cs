// Stand-in for the Active Diagnostics contract factory: finds the installed product through the registry and
// opens its suites; without an installation there is no contract.
using System;
using System.IO;
using Microsoft.Win32;

namespace ValteMex.Orion.ActiveDiagnostics.Contract
{
    public class ContractFactory
    {
        private const string InstallKey = @"SOFTWARE\ValteMex\ActiveDiagnostics";
        private const string ExeName = "ValteMex.Orion.ActiveDiagnostics.exe";

        public ActiveDiagnosticsContract Create(IDiagnosticLog log)
        {
            string exePath = GetInstalledActiveDiagnosticsExePath();
            if (string.IsNullOrEmpty(exePath) || !File.Exists(exePath))
            {
                log.Debug("Active Diagnostics is not installed.");
                return null;
            }

            log.DebugFormat("Active Diagnostics found at {0}", exePath);
            return new ActiveDiagnosticsContract(Path.GetDirectoryName(exePath), log);
        }

        public string GetInstalledActiveDiagnosticsExePath()
        {
            using (RegistryKey hklm = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32))
            using (RegistryKey key = hklm.OpenSubKey(InstallKey))
            {
                var installPath = key != null ? key.GetValue("InstallPath") as string : null;
                return string.IsNullOrEmpty(installPath) ? null : Path.Combine(installPath, ExeName);
            }
        }
    }
}
