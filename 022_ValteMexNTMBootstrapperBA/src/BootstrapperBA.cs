/*
 * Runs a WiX Burn bootstrapper application that checks the OS version, the user's privileges and
 * whether the NTM client process is running, then either drives the engine directly or hosts a WPF
 * UI. A silent embedded uninstall skips all of that and goes straight through Detect, Plan and
 * Apply. Otherwise Run creates the shared static Model, captures the Dispatcher, builds the
 * MainViewModel and waits for detection. Depending on the outcome, it runs helper executables
 * unpacked from embedded resources into temporary folders. It ends by pumping the Dispatcher until
 * it is shut down, then quits the engine with Model.Result.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Principal;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using WpfLocalization;

namespace ValteMex.NTM.BootstrapperBA
{
    public class BootstrapperBa : BootstrapperApplication
    {
        /// <summary>
        /// Model, View and Dispatcher are static so view models and views can reach them as
        /// BootstrapperBa.Model, .View and .Dispatcher; each is null until Run assigns it, and View
        /// stays null when no UI is created.
        /// </summary>
        public static InstallaionModel Model { get; private set; }
        public static MainView View { get; private set; }
        public static Dispatcher Dispatcher { get; private set; }
        /// <summary>
        /// Accepts any VersionNT of 6.2 or later outright; for older versions it demands a minimum
        /// ServicePackLevel that depends on NTProductType, e.g. 6.0 needs SP1 when NTProductType is
        /// 1 but SP2 otherwise, and 5.2 passes only when NTProductType is above 1.
        /// </summary>
        private const string VersionsCondition = "(VersionNT >=v6.2) " +
                                         "OR (VersionNT = v6.1 AND NTProductType = 1) " +
                                         "OR (VersionNT = v6.1 AND ServicePackLevel >= 1 AND NTProductType > 1) " +
                                         "OR (VersionNT = v6.0 AND ServicePackLevel >= 1 AND NTProductType = 1) " +
                                         "OR (VersionNT = v6.0 AND ServicePackLevel >= 2 AND NTProductType > 1) " +
                                         "OR (VersionNT = v5.1 AND ServicePackLevel >= 3 AND NTProductType = 1) " +
                                         "OR (VersionNT = v5.1 AND ServicePackLevel >= 2 AND NTProductType > 1) " +
                                         "OR (VersionNT = v5.2 AND NTProductType > 1)";
        protected override void Run()
        {
            // Runs first so the elevation state reaches the log even on the silent uninstall path.
            TryLogWixElevationAndPrivilegedCondition();

            // An embedded uninstall does no OS, privilege or process checks: Apply gets a zero
            // window handle and the engine quits with 0 without ever starting the Dispatcher.
            if (Command.Action == LaunchAction.Uninstall && Command.Display == Display.Embedded)
            {
                Engine.Log(LogLevel.Verbose, "Running LaunchAction.Uninstall in silent mode.");
                Engine.Detect();
                Engine.Plan(Command.Action);
                Engine.Apply(IntPtr.Zero);
                Engine.Quit(0);
                return;
            }
            Engine.Log(LogLevel.Verbose, "Running the WiX BA.");
            Thread.CurrentThread.CurrentUICulture = CultureInfo.CurrentCulture; //need to get translations for the language of the user, not from the language of installation
            TranslationManager.Instance.TranslationProvider = new ResxTranslationProvider(Resources.ResourceManager);

            // Model must exist before MainViewModel is built, because its constructor reads
            // BootstrapperBa.Model.AppName.
            Model = new InstallaionModel(this);
            // Captures the current thread's dispatcher; Dispatcher.Run below pumps this same
            // thread.
            Dispatcher = Dispatcher.CurrentDispatcher;

            var versionsFit = Engine.EvaluateCondition(VersionsCondition);
            bool privilegesFit = CheckPrivileges();

            bool ntmRunning = CheckNTMClientProcess();

            // All three checks still run, even after one fails, so the view model can show which
            // one blocked setup.
            bool canContinue = versionsFit && privilegesFit && !ntmRunning;
            
            var vm = new MainViewModel(this, versionsFit, privilegesFit, ntmRunning);

            if (canContinue)
            {
                // Detect raises the in-progress flag and WaitForDetect blocks up to 5 seconds for
                // DetectCompleted; if detection takes longer, the code below sees whatever State
                // holds at the timeout.
                vm.Detect();
                vm.WaitForDetect();
            }
            else
            {
                // Empty entries are dropped, so a resource such as "A;;B;" yields just "A" and
                // "B".
                vm.ListOfOS.AddRange(Resources.PreinstallViewOsList.Split(new[] { ";" }, StringSplitOptions.RemoveEmptyEntries));
            }

            Engine.Log(LogLevel.Error, string.Format("Can continue: {0}; Detected: {1}", canContinue, Enum.GetName(typeof(InstallationState), vm.State)));

            // SWregInst runs only for a fresh install, where nothing was detected and every check
            // passed.
            if (canContinue && vm.State == InstallationState.DetectedAbsent)
            {
                Engine.Log(LogLevel.Error, "Ready to run SWregInst.exe");
                try
                {
                    // No subspace is given, so resources are looked up as
                    // "ValteMex.NTM.BootstrapperBA." plus the file name.
                    string filesPath = GetFilesToSupportFolder(new[]
                    {
                        "sqlite3.dll", 
                        "SWregInst.exe", 
                        "swreginst.jpz"
                    });


                    var swRegInstProc = Process.Start(Path.Combine(filesPath, "SWregInst.exe"));
                    if (swRegInstProc != null)
                    {
                        // The temp folder is deleted only after the process exits; a nonzero exit
                        // code quits the engine with 0.
                        swRegInstProc.WaitForExit();
                        Directory.Delete(filesPath, true);
                        if (swRegInstProc.ExitCode != 0)
                        {
                            Engine.Quit(0);
                        }
                    }
                    else
                    {
                        Engine.Log(LogLevel.Error, "Can't start phonehome, process info is null");
                    }
                }
                catch (Exception ex)
                {
                    // Failures to extract or start are only logged, and Run goes on to the upgrade
                    // check.
                    Engine.Log(LogLevel.Error, string.Format("Can't start phonehome: {0}", ex));
                }
            }

            // Upgrades must pass the maintenance check; unlike SWregInst, a failure to start it, a
            // null process or an exception all quit the engine.
            if (vm.PreInstallViewModel.IsUpgrade)
            {
                Engine.Log(LogLevel.Error, "Ready to run ValteMex.Orion.MaintDateCheck.exe");
                try
                {
                    string filesPath = GetFilesToSupportFolder(new[]
                    {
                        "log4net.dll",
                        "log4net.xml",
                        "Microsoft.Web.Services3.dll",
                        "ValteMex.Licensing.Framework.dll",
                        "ValteMex.Logging.dll",
                        "ValteMex.Orion.MaintDateCheck.exe.config",
                        "ValteMex.Orion.MaintDateCheck.exe"
                    }, ".MaintDateCheck");

                    // For example, LicenseProductName "NTM", ProductVersion 5.3 and LicenseVersion
                    // 7 give the arguments "[/topmost] /check:NTM;5;7".
                    var p = Process.Start(Path.Combine(filesPath, "ValteMex.Orion.MaintDateCheck.exe"),
                        string.Format("[/topmost] /check:{0};{1};{2}",
                            Engine.StringVariables["LicenseProductName"],
                            Engine.VersionVariables["ProductVersion"].Major,
                            Engine.NumericVariables["LicenseVersion"]));

                    if (p != null)
                    {
                        p.WaitForExit();
                        Directory.Delete(filesPath, true);
                        if (p.ExitCode == 0)
                        {
                            Engine.Log(LogLevel.Error, "Maintenance checking passed!");
                        }
                        else
                        {
                            // Exit codes 1 and 2 get their own log line; any other nonzero code
                            // quits without one.
                            switch (p.ExitCode)
                            {
                                case 1:
                                    Engine.Log(LogLevel.Error, "Maintenance is expired. Installation stopped.");
                                    break;
                                case 2:
                                    Engine.Log(LogLevel.Error, "Invalid arguments. Installation stopped.");
                                    break;
                            }

                            Engine.Quit(0);
                        }
                    }
                    else
                    {
                        Engine.Log(LogLevel.Error, "Can't start ValteMex.Orion.MaintDateCheck.exe, process info is null");
                        Engine.Quit(0);
                    }


                }
                catch (Exception ex)
                {
                    Engine.Log(LogLevel.Error, string.Format("Can't start ValteMex.Orion.MaintDateCheck.exe: {0}", ex));
                    Engine.Quit(0);
                }
            }

            // Only Passive and Full display create a window; other modes create no View but still
            // enter Dispatcher.Run.
            if (Model.Command.Display == Display.Passive || Model.Command.Display == Display.Full)
            {
                Engine.Log(LogLevel.Verbose, "Creating a UI.");
                View = new MainView(vm);
                View.Show();    
            }

            
            // Blocks this thread until the dispatcher is shut down, after which Model.Result
            // becomes the engine's exit code.
            Dispatcher.Run();
            Engine.Quit(Model.Result);
        }

        /// <summary>
        /// Logs Privileged first, so it still appears when reading WixBundleElevated throws; that
        /// exception is logged rather than allowed to stop Run.
        /// </summary>
        private void TryLogWixElevationAndPrivilegedCondition()
        {
            try
            {
                Engine.Log(LogLevel.Error, string.Format("Privileged = {0}", Engine.EvaluateCondition("Privileged")));
                Engine.Log(LogLevel.Error, string.Format("WixBundleElevated = {0}", Engine.StringVariables["WixBundleElevated"]));
            }
            catch (Exception e)
            {
                Engine.Log(LogLevel.Error, string.Format("WixBundleElevated = {0}", string.Format("Exception thrown:{0}", e))); //because can be not elevated. and var value isn't set
            }
        }

        /// <summary>
        /// True when at least one process named ValteMex.NTM.Client is running; GetProcessesByName
        /// matches the name without the .exe extension.
        /// </summary>
        private bool CheckNTMClientProcess()
        {
            Process[] procs = Process.GetProcessesByName("ValteMex.NTM.Client");
            if(procs.Length==0)
                return false;
            else return true;
        }

        /// <summary>
        /// On VersionNT 5.1 or 5.2, it looks for the well-known built-in Administrators group SID
        /// among the current token's groups, and any exception leaves the result false. Later
        /// versions return false only when the elevation type equals TokenElevationType.Full and
        /// the elevation value is 0. For example, Full with value 1 returns true, and any other
        /// type returns true whatever the value.
        /// </summary>
        private bool CheckPrivileges()
        {
            var xpExpr = "(VersionNT = v5.1) OR(VersionNT = v5.2)";
            var isXp = Engine.EvaluateCondition(xpExpr);
            if (isXp)
            {
                bool isAdmin = false;
                try
                {
                    using (WindowsIdentity identity = WindowsIdentity.GetCurrent(TokenAccessLevels.Query))
                    {
                        if (identity != null && identity.Groups != null)
                            isAdmin = identity.Groups.Any(gr => gr.Value.Equals("S-1-5-32-544"));
                    }
                }
                catch (Exception ex)
                {
                    Engine.Log(LogLevel.Error, string.Format("Windows identity access failed Exception {0}", ex));
                }

                Engine.Log(LogLevel.Error, string.Format("User is in admin role {0}", isAdmin));


                return isAdmin;
            }
            else
            {
                int elevationType = TokenElevationHelper.GetProcessElevationType();
                Engine.Log(LogLevel.Error, string.Format("Elevation type for new system {0}", elevationType));
                int elevationValue = TokenElevationHelper.GetProcessElevation();
                Engine.Log(LogLevel.Error, string.Format("Elevation for new system {0}", elevationValue));
                return (elevationType != (int) TokenElevationType.Full || (elevationType == (int) TokenElevationType.Full && elevationValue != 0));    
            } //return value according elevation type and  token integrity value.
        }

        /// <summary>
        /// Copies the named resources into a new GUID-named temp folder; the resource name is
        /// "ValteMex.NTM.BootstrapperBA" + subspace + "." + file, for example
        /// "ValteMex.NTM.BootstrapperBA.MaintDateCheck.log4net.dll".
        /// </summary>
        private static string GetFilesToSupportFolder(IEnumerable<string> filesToExtract, string fileSubSpace = "")
        {
            // A fresh GUID name per call keeps the two helper extractions apart; the caller owns
            // the folder and deletes it after its process exits.
            var tempFldr = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

            Directory.CreateDirectory(tempFldr);

            foreach (var name in filesToExtract)
            {
                Stream input = Assembly.GetExecutingAssembly().GetManifestResourceStream(string.Format("ValteMex.NTM.BootstrapperBA{0}.{1}", fileSubSpace, name));

                var output = new FileStream(Path.Combine(tempFldr, name), FileMode.OpenOrCreate, FileAccess.ReadWrite);

                // Copies exactly input.Length bytes into the new file, one ReadByte at a time.
                for (int i = 0; i < input.Length; i++)
                    output.WriteByte((byte)input.ReadByte());

                output.Close();
            }
            return tempFldr;
          }

    }
}
