/*
 * Windows Installer custom actions, each a static method taking the installer Session, that
 * prepare or clean up the machine around install and upgrade. Several read the previously
 * installed Version value from the product's HKLM registry key and gate work on it: the upgrade
 * checks refuse unsupported versions, and ServiceDbAndMachineConfigsUpdate migrates the
 * JEv2Storage.db SQLite database and machine configs by version threshold. Others run external
 * tools (cmd with DISM, sc, a license registration executable, PowerShell) and wait for them to
 * exit, or delete data folders. Shared paths come from ConfigsLocationHolder, and
 * CertificateCheckAndInstall calls RemoveAllScheduledJobs and ApplyAdminPrivilege directly. Every
 * action logs through session.Log, and most convert exceptions into an ActionResult instead of
 * letting them escape.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Diagnostics;
using System.Linq;
using System.Management;
using System.Security.Cryptography;
using System.Threading;
using System.Windows.Forms;
using CustomActions.ConfigUpdates;
using Microsoft.Deployment.WindowsInstaller;
using Microsoft.Win32;
using ValteMex.Licensing.Gen4.Interfaces;
using ValteMex.NTM.Common;
using ValteMex.NTM.Security;
using ValteMex.NTM.Security.Credentials;
using Path = System.IO.Path;
using ValteMex.Net.ApplicationImprovementProgramLibrary;

namespace CustomActions
{
	public class CustomActions
	{
		private const string JeDbUpdate_ScheduledJob_TimeZone = @"ALTER TABLE ScheduledJob
ADD Column TimeZone nvarchar(512) NULL";

		private const string JeDbUpdate_ScheduledJob_Start = @"ALTER TABLE ScheduledJob
ADD Column Start datetime NULL";

		/// <summary>
		/// END is an SQL keyword, so the column name is bracketed; the existence check compares
		/// against "End" case-insensitively, which matches the name this creates.
		/// </summary>
		private const string JeDbUpdate_ScheduledJob_End = @"ALTER TABLE ScheduledJob
ADD Column [END] datetime NULL";

		private const string GetScheduledJobTableColumns = @"SELECT name 
FROM pragma_table_info('ScheduledJob')";

		/// <summary>
		/// Empties JobResults without dropping the table; shared by the pre-2.0 upgrade path and
		/// RemoveAllScheduledJobs.
		/// </summary>
		private const string DeleteJobResults = @"DELETE FROM JobResults";
		private const string DeleteScheduledJobs = @"DELETE FROM JobResults";

		private const string CHROME = "chrome";
		private const string FIREFOX = "firefox";
		/// <summary>
		/// Compared with the ProductDisplayName registry value in
		/// CheckHCOInstallationAndCleanupService using string.Equals, which is ordinal and
		/// case-sensitive.
		/// </summary>
		private const string ValteMexPlatformDisplayName = "ValteMex Platform";

		/// <summary>
		/// Installs the default certificate only when the handler reports it absent, and in that
		/// case also empties JobResults through RemoveAllScheduledJobs. ApplyAdminPrivilege runs
		/// whether or not a certificate was installed and its result is ignored, but any exception
		/// from it or the earlier steps is logged and becomes Failure.
		/// </summary>
		[CustomAction]
		public static ActionResult CertificateCheckAndInstall(Session session)
		{
			session.Log("Begin CertificateCheckAndInstall");
			try
			{
				var certHandler = new CertHandlersFactory().GetHandler(KnownCertHandlers.Default);

				if (!certHandler.CheckExistance())
				{
					certHandler.Install();
					// Runs only right after a fresh certificate install; if JobResults had rows, a
					// message box appears and blocks the action until the user dismisses it.
					RemoveAllScheduledJobs(session);
				}
                ApplyAdminPrivilege(session);

				return ActionResult.Success;
			}
			catch (Exception exception)
			{
				session.Log("Certificate check and installation failed: {0}; Stack:{1}", exception.Message, exception.StackTrace);
                return ActionResult.Failure;
			}
		}

		/// <summary>
		/// Enables the NetFx3 Windows feature through DISM on OS versions 6.2 and above; lower
		/// versions return Failure without running anything. Success means only that the process
		/// started and exited, since its exit code is not read.
		/// </summary>
		[CustomAction]
		public static ActionResult Net35Activation(Session session)
		{
            session.Log("Starting Net35Activation");

			// The OS caption from WMI is recorded through StatStorage before the version check;
			// with no WMI result FirstOrDefault yields null and "Unknown" is written. This runs
			// before the try block, so an exception here is not turned into a Failure result.
			object OSName = new ManagementObjectSearcher("SELECT * FROM Win32_OperatingSystem").Get().OfType<ManagementObject>().Select(x => x.GetPropertyValue("Caption")).FirstOrDefault();
			StatStorage.Write("NTM", Resources.LOC_MESSAGE_MG_3, OSName != null ? OSName.ToString() : "Unknown");
			try
			{	
				if (Environment.OSVersion.Version >= new Version("6.2"))
				{
					session.Log(String.Format("OS version {0}", Environment.OSVersion.Version));
					// The runas verb is honored only with UseShellExecute true. SysNative lets a
					// 32-bit process reach the 64-bit dism.exe instead of being redirected into
					// SysWOW64.
					Process webAdminRunDismProcess = new Process
					{
						StartInfo = new ProcessStartInfo
						{
							Verb = "runas",
							UseShellExecute = true,
							FileName = "cmd",
							Arguments = @"/c %WINDIR%\SysNative\dism.exe /Online /Enable-Feature /FeatureName:NetFx3 /All",
						}
					};
					// WaitForExit blocks the installer until cmd and DISM both finish.
					webAdminRunDismProcess.Start();
					webAdminRunDismProcess.WaitForExit();
				}
				else
				{
                    session.Log("OS Version is {0}", Environment.OSVersion.Version);
					return ActionResult.Failure;
				}

				return ActionResult.Success;
			}
			catch (Exception exception)
			{
				session.Log(".Net 3.5 SP1 enabling failed: {0}; Stack: {1}", exception.Message, exception.StackTrace);
			    return ActionResult.Failure;
			}
		}

		/// <summary>
		/// Runs the license registration executable through the shell with the runas verb and waits
		/// for it, on OS 6.2 and above. Its path comes from the CustomActionData entry INSTALLDIR,
		/// with a fallback beside Application.StartupPath, the folder of the executable that
		/// started the current process.
		/// </summary>
		[CustomAction]
		public static ActionResult InvokeSwLicReg(Session session)
		{
			session.Log("Starting SWLICREG");

            object OSName = new ManagementObjectSearcher("SELECT * FROM Win32_OperatingSystem").Get().OfType<ManagementObject>().Select(x => x.GetPropertyValue("Caption")).FirstOrDefault();
			StatStorage.Write("NTM", Resources.LOC_MESSAGE_MG_3, OSName != null ? OSName.ToString() : "Unknown");
            // CustomActionData is filled only for deferred actions. The value is tested with
            // File.Exists below, so it is expected to name the executable file itself rather than
            // a folder.
            string licRegPath = session.CustomActionData["INSTALLDIR"];
		    session.Log(" Path from MSI : {0}", licRegPath);
 
			try
			{
				if (Environment.OSVersion.Version >= new Version("6.2"))
				{
                    // The fallback path is used without checking that it exists; if it is missing,
                    // Process.Start throws and the catch returns Failure with that path in the
                    // log.
                    if (!System.IO.File.Exists(licRegPath))
                    {
                        session.Log(String.Format("Invalid Path {0} {1}", licRegPath, Application.StartupPath));
                        licRegPath = Path.Combine(Application.StartupPath, "SWLicReg.exe");
                    }
                    else
                    {
                        session.Log(String.Format("Path {0}", licRegPath));
                    }
					session.Log(String.Format("OS version {0}", Environment.OSVersion.Version));
					Process webAdminRunDismProcess = new Process
					{
						StartInfo = new ProcessStartInfo
						{
							Verb = "runas",
							UseShellExecute = true,
                            FileName = licRegPath
						}
					};
					webAdminRunDismProcess.Start();
					webAdminRunDismProcess.WaitForExit();
				}
				else
				{
                    session.Log("OS Version is {0}", Environment.OSVersion.Version);
					return ActionResult.Failure;
				}

				return ActionResult.Success;
			}
			catch (Exception exception)
			{
				session.Log("SwLicReg.exe failed: {0}; Stack: {1} {2}", exception.Message, exception.StackTrace, licRegPath);
				return ActionResult.Failure;
			}
		}

		/// <summary>
		/// Sets the NetTcpPortSharing service start type to automatic through sc.exe on OS 6.2 and
		/// above. Only an exception while starting or waiting on sc.exe produces Failure; sc's own
		/// exit code is not examined.
		/// </summary>
		[CustomAction]
		public static ActionResult NetTcpPortSharing(Session session)
		{
			session.Log("Starting NetTcpPortSharing");

            object OSName = new ManagementObjectSearcher("SELECT * FROM Win32_OperatingSystem").Get().OfType<ManagementObject>().Select(x => x.GetPropertyValue("Caption")).FirstOrDefault();
			StatStorage.Write("NTM", Resources.LOC_MESSAGE_MG_3, OSName != null ? OSName.ToString() : "Unknown");
			try
			{
				if (Environment.OSVersion.Version >= new Version("6.2"))
				{
					session.Log(String.Format("OS version {0}", Environment.OSVersion.Version));
					Process webAdminRunDismProcess = new Process
					{
						StartInfo = new ProcessStartInfo
						{
							Verb = "runas",
							UseShellExecute = false,
                            FileName = "sc.exe",
							Arguments = @"config NetTcpPortSharing start=auto",
						}
					};
					webAdminRunDismProcess.Start();
					webAdminRunDismProcess.WaitForExit();
				}
				else
				{
					session.Log("OS Version is {0}", Environment.OSVersion.Version);
					return ActionResult.Failure;
				}

				return ActionResult.Success;
			}
			catch (Exception exception)
			{
                session.Log(".NetTcpPortSharing enabling failed: {0}; Stack: {1}", exception.Message, exception.StackTrace);
				return ActionResult.Failure;
			}
		}

		/// <summary>
		/// Moves the old custom tools folder to its current location when it exists. Success is
		/// returned only after a move; a missing old folder and a failed move (which is logged)
		/// both give NotExecuted. Directory.Move throws when the destination already exists, which
		/// takes that failure path.
		/// </summary>
		[CustomAction]
		public static ActionResult OldCustomToolsFolderSupport(Session session)
		{
			session.Log("Begin OldCustomToolsFolderSupport");

			string oldFolder = ConfigsLocationHolder.OldCustomToolsFolder;

			try
			{
				if (System.IO.Directory.Exists(oldFolder))
				{
					System.IO.Directory.Move(oldFolder, ConfigsLocationHolder.CustomToolsFolder);

					return ActionResult.Success;
				}
			}
			catch (Exception exception)
			{
				session.Log("Old custom tools folder support failed {0}; Stack: {1}", exception.Message, exception.StackTrace);
			}

			return ActionResult.NotExecuted;
		}

		[CustomAction]
		public static ActionResult ServiceDbAndMachineConfigsUpdate(Session session)
		{
			session.Log("Begin ServiceDbUpdate");

			string dataFolderPath = ConfigsLocationHolder.DataFolderPath;

			if (!System.IO.File.Exists(Path.Combine(dataFolderPath, "JEv2Storage.db")))
			{
				session.Log("No service db file. New one will be deployed automatically.");
				return ActionResult.Success;
			}

			string connectionString = String.Format("DataSource = {0}", Path.Combine(dataFolderPath, "JEv2Storage.db"));
			// On a 64-bit OS the value is read from the Wow6432Node path; the upgrade checks
			// further down read the same key.
			string registryPath = Environment.Is64BitOperatingSystem
					? @"SOFTWARE\Wow6432Node\ValteMex\Network Topology Mapper"
					: @"SOFTWARE\ValteMex\Network Topology Mapper";

			try
			{
				var registryKey = Registry.LocalMachine.OpenSubKey(registryPath);
				// A missing key and a missing value both leave null here, and both stop the action
				// with NotExecuted before any database change.
				object versionValue = registryKey == null ? null : registryKey.GetValue("Version");

				if (versionValue == null)
				{
					session.Log("Can't get version. Db update will not be executed.");
					return ActionResult.NotExecuted;
				}

				if (Version.Parse(versionValue.ToString()) < Version.Parse("1.1.0.0"))
				{
					session.Log("Upgrade from version {0}. Upgrading service db.", versionValue);
					using (var connection = new SQLiteConnection(connectionString))
					{
						connection.Open();
						using (SQLiteCommand command = connection.CreateCommand())
						{
							command.CommandText = GetScheduledJobTableColumns;
							// The reader is closed explicitly before the same command object is
							// reused for the ALTER statements that follow.
							SQLiteDataReader plannedJobColumnsReader = command.ExecuteReader();
							var columns = new List<string>();
							while (plannedJobColumnsReader.Read())
							{
								string columnName = plannedJobColumnsReader.GetString(0);
								columns.Add(columnName);
							}
							plannedJobColumnsReader.Close();

							// Each column is added only when no existing name matches
							// case-insensitively, so a partly migrated table gets just what it
							// lacks and a second run changes nothing.
							if (columns.All(c => !c.Equals("TimeZone", StringComparison.InvariantCultureIgnoreCase)))
							{
								command.CommandText = CustomActions.JeDbUpdate_ScheduledJob_TimeZone;
								command.ExecuteNonQuery();
							}

							if (columns.All(c => !c.Equals("Start", StringComparison.InvariantCultureIgnoreCase)))
							{
								command.CommandText = CustomActions.JeDbUpdate_ScheduledJob_Start;
								command.ExecuteNonQuery();
							}

							if (columns.All(c => !c.Equals("End", StringComparison.InvariantCultureIgnoreCase)))
							{
								command.CommandText = CustomActions.JeDbUpdate_ScheduledJob_End;
								command.ExecuteNonQuery();
							}
						}
					}
				}
				else
				{
					session.Log("Version {0} is bigger than 1.1", versionValue);
				}

				if (Version.Parse(versionValue.ToString()) < Version.Parse("2.0.0.0"))
				{
					session.Log("Clear JobResults table in JEv2Storage.db");
					using (var connection = new SQLiteConnection(connectionString))
					{
						connection.Open();
						using (SQLiteCommand command = connection.CreateCommand())
						{
							command.CommandText = CustomActions.DeleteJobResults;
							command.ExecuteNonQuery();
						}
					}

					session.Log("Clear job results in c:\\ProgramData\\ValteMex\\Network Topology Mapper\\Data\\ ");

					string[] nameOfFiles = System.IO.Directory.GetFiles(ConfigsLocationHolder.DataFolderPath, "*.db");
					foreach (var file in nameOfFiles)
					{
						// Substring test on the full path: any file whose path contains
						// JEv2Storage is kept, which protects the service database just cleared. A
						// file that cannot be deleted is logged and skipped, so one locked file
						// does not fail the upgrade.
						if (!file.Contains("JEv2Storage"))
						{
							try
							{
								System.IO.File.Delete(file);
							}
							catch
							{
								session.Log($"File {file} cannot be deleted");
							}
						}
					}
				}
				else
				{
					session.Log("Version {0} is bigger than 2.0", versionValue);
				}

				// Both config files must already exist; otherwise nothing is migrated and the log
				// records that new files will be deployed.
				if (System.IO.File.Exists(ConfigsLocationHolder.CalculationConfigPath) &&
						System.IO.File.Exists(ConfigsLocationHolder.RoleConfigFilePath))
				{
					// MachineConfigPackage receives the version installed before the upgrade;
					// which changes it applies is decided inside it.
					var mConfigUpdater = new MachineConfigPackage(Version.Parse(versionValue.ToString()));
					mConfigUpdater.ExecuteUpdates();
				}
				else
				{
					session.Log("No config files. New files will be deployed automatically.");
				}

				session.Log("End ServiceDbUpdate");
				return ActionResult.Success;
			}
			catch (Exception exception)
			{
				session.Log("ServiceDbUpdate failed {0}; Stack: {1}", exception.Message, exception.StackTrace);
				return ActionResult.Failure;
			}
		}

		/// <summary>
		/// Recursively deletes the config, icons, logs and data folders in that order. It always
		/// returns Success: an exception is logged as a warning and stops at the failing folder, so
		/// the folders after it in the sequence are left in place.
		/// </summary>
		[CustomAction]
		public static ActionResult RemoveConfigsLogsDataAndIcons(Session session)
		{
			session.Log("Begin Configs,Logs,Data,Icons Removing");

			try
			{
				if (System.IO.Directory.Exists(ConfigsLocationHolder.ConfigFolderPath))
				{
					System.IO.Directory.Delete(ConfigsLocationHolder.ConfigFolderPath, true);
				}

				if (System.IO.Directory.Exists(ConfigsLocationHolder.IconsFolderPath))
				{
					System.IO.Directory.Delete(ConfigsLocationHolder.IconsFolderPath, true);
				}

				if (System.IO.Directory.Exists(ConfigsLocationHolder.LogsFolderPath))
				{
					System.IO.Directory.Delete(ConfigsLocationHolder.LogsFolderPath, true);
				}

				if (System.IO.Directory.Exists(ConfigsLocationHolder.DataFolderPath))
				{
					System.IO.Directory.Delete(ConfigsLocationHolder.DataFolderPath, true);
				}

				session.Log("End Configs,Logs,Data,Icons Removing");
			}
			catch (Exception exception)
			{
				session.Log(string.Format("Warn: Can't remove Configs,Logs,Data,Icons. {0}", exception.Message));
				return ActionResult.Success;
			}
 
			return ActionResult.Success;
		}

		/// <summary>
		/// Empties JobResults in JEv2Storage.db when that file exists, and when rows were removed
		/// logs and shows a localized message box. It has no catch, so errors reach
		/// CertificateCheckAndInstall and make it return Failure.
		/// </summary>
		private static void RemoveAllScheduledJobs(Session session)
		{
			string dataFolderPath = ConfigsLocationHolder.DataFolderPath;

			if (!System.IO.File.Exists(Path.Combine(dataFolderPath, "JEv2Storage.db")))
			{
				return;
			}

			string connectionString = String.Format("DataSource = {0}", Path.Combine(dataFolderPath, "JEv2Storage.db"));

			using (var connection = new SQLiteConnection(connectionString))
			{
				connection.Open();
				using (SQLiteCommand command = connection.CreateCommand())
				{
					command.CommandText = CustomActions.DeleteJobResults;

					// ExecuteNonQuery returns the number of rows deleted; zero, as with an already
					// empty table, means the user is not notified.
					int count = command.ExecuteNonQuery();
					if (count > 0)
					{
						session.Log(Resources.LOC_MESSAGE_MG_1);
						MessageBox.Show(Resources.LOC_MESSAGE_MG_1, Resources.LOC_MESSAGE_MG_2);
					}
				}
			}
		}

		/// <summary>
		/// Generates a random IV and key and saves them as credentials named DefaultInitialVector
		/// and DefaultKey. Errors are only logged: the action returns Success even when nothing was
		/// saved, so installation continues.
		/// </summary>
		[CustomAction]
		public static ActionResult SaveEncrptyKey(Session session)
		{
			session.Log("Begin SaveEncrptyKey");
			try
			{
				// The IV is 16 bytes and the key is 32 bytes, both random, stored Base64-encoded as the
				// default credentials.
				RandomNumberGenerator random = RandomNumberGenerator.Create();
				byte[] randomBytes = new byte[16];
				random.GetBytes(randomBytes);
				string defaultValue = Convert.ToBase64String(randomBytes);
				var defaultIVCredential = new ManagedCredential("DefaultInitialVector", "DefaultInitialVector", defaultValue.ToString(), null);
				defaultIVCredential.Save(); 
				session.Log("Saved DefaultInitialVector");

				randomBytes = new byte[32];
				random.GetBytes(randomBytes);
				defaultValue = Convert.ToBase64String(randomBytes);
				// Saved after the IV; if this Save throws, the IV credential saved above is not
				// rolled back.
				var defaultKeyCredential = new ManagedCredential("DefaultKey", "DefaultKey", defaultValue.ToString(), null);
				defaultKeyCredential.Save();
				session.Log("Saved DefaultKey");

			}
			catch (Exception exception)
			{
				session.Log("Installation failed {0} {1}", exception.Message, exception.StackTrace);
			}

			return ActionResult.Success;
		}

		/// <summary>
		/// Blocks installation when license.dat is missing under CommonApplicationData, when no
		/// license is returned, or when the maintenance expiration has passed. Each case shows a
		/// message box with DefaultDesktopOnly so it appears on the active desktop, then returns
		/// Failure; exceptions also return Failure.
		/// </summary>
		[CustomAction]
		public static ActionResult ValidateLicenseExpiryDate(Session session)
		{
			session.Log("Begin ValidateLicenseExpiryDate");
			try
			{
				var commonAppDataPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
				if (!System.IO.File.Exists(Path.Combine(commonAppDataPath, "ValteMex\\license.dat")))
				{
					MessageBox.Show("license.dat file is removed. please contact Examplesoft to Reset the License", "NTM License Error", MessageBoxButtons.OK, MessageBoxIcon.Stop, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
					return ActionResult.Failure;
				}

				var license = LicenseProvider.Instance.GetLicense();
				if(license is null)
                {
					MessageBox.Show("The installation can't continue because maintenance associated with the installed license key expired. Please login to the Examplesoft Customer Portal at http://www.examplesoft.example and obtain a new license key.", "NTM License Error", MessageBoxButtons.OK, MessageBoxIcon.Stop, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
					return ActionResult.Failure;
				}
				session.Log("license.kill datetime: {0}", license.Expiration);
				session.Log("license.ExpirationDate : {0}", license.MaintenanceExpiration);
				// CompareTo greater than zero means the local current time is later than
				// MaintenanceExpiration: with expiry at 12:00:00, a check at 12:00:01 fails, while
				// the exact instant still passes. license.Expiration is only logged, not checked.
				if (DateTime.Now.CompareTo(license.MaintenanceExpiration) > 0)
				{
					MessageBox.Show("The installation can't continue because maintenance associated with the installed license key expired. Please login to the Examplesoft Customer Portal at http://www.examplesoft.example and obtain a new license key.", "NTM License Error", MessageBoxButtons.OK, MessageBoxIcon.Stop, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
					return ActionResult.Failure;
				}

				return ActionResult.Success;
			}
			catch (Exception exception)
			{
				session.Log("ValidateLicenseExpiryDate failed {0}; Stack: {1}", exception.Message, exception.StackTrace);
				return ActionResult.Failure;
			}
		}

		[CustomAction]
		public static ActionResult RemoveEarlierVersion(Session session)
		{
			session.Log("Begin RemoveEarlierVersion");
			string applicationName = "ValteMex Network Topology Mapper";
			string applicationVersion ="2.2.816.2";
			string registryPathForRemoval = Environment.Is64BitOperatingSystem
			? @"SOFTWARE\WOW6432Node\Microsoft\Windows\CurrentVersion\Uninstall\"
			: @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";
			try
			{
				using (RegistryKey key = Registry.LocalMachine.OpenSubKey(registryPathForRemoval))
				{

					if (key != null)
					{
						foreach (string subKeyName in key.GetSubKeyNames())
						{
							using (RegistryKey subKey = key.OpenSubKey(subKeyName))
							{
								if (subKey != null)
								{
									string displayName = null;
									string displayVersion = null;
									
									if (subKey.GetValue("DisplayName") != null)
									{
										displayName = subKey.GetValue("DisplayName").ToString();
									}
									
									if (subKey.GetValue("DisplayVersion") != null)
									{
										displayVersion = subKey.GetValue("DisplayVersion").ToString();
									}
									if (displayName != null && displayName.ToLower().Equals(applicationName.ToLower()) && displayVersion != null && displayVersion.Equals(applicationVersion))
									{
										// Path.Combine joins the parent key path and the subkey
										// name; the 64-bit parent already ends with a backslash,
										// and Combine does not add a second one. The method
										// returns right after the deletion, so enumeration of the
										// changed parent key does not continue.
										string registryPathToDelete = System.IO.Path.Combine(registryPathForRemoval.ToString(), subKeyName);
										Registry.LocalMachine.DeleteSubKeyTree(registryPathToDelete.ToString());
										session.Log("Registry key and its subkeys removed successfully.");
										return ActionResult.Success;
									}
								}
							}
						}
					}
					else
					{
						session.Log("Registry key not found.");
					}
				}
				session.Log("End RemoveEarlierVersion");
				return ActionResult.Success;
			}
			catch (Exception exception)
			{
				session.Log("RemoveEarlierVersion failed {0}; Stack: {1}", exception.Message, exception.StackTrace);
				return ActionResult.Success;
			}
		}

		[CustomAction]
		public static ActionResult CheckEarlierVersion(Session session)
		{
			session.Log("Begin CheckEarlierVersion");
			string applicationName = "ValteMex Network Topology Mapper";
			string applicationVersion = "2.2.816.2";
			bool shouldUpgrade = true;
			string registryPathForRemoval = Environment.Is64BitOperatingSystem
			? @"SOFTWARE\WOW6432Node\Microsoft\Windows\CurrentVersion\Uninstall\"
			: @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";
			string registryPath = Environment.Is64BitOperatingSystem
					? @"SOFTWARE\Wow6432Node\ValteMex\Network Topology Mapper"
					: @"SOFTWARE\ValteMex\Network Topology Mapper";
			var registryKey = Registry.LocalMachine.OpenSubKey(registryPath);
			object versionValue = registryKey == null ? null : registryKey.GetValue("Version");
			session.Log("CheckEarlierVersion versionValue:{0}", versionValue);
			try
			{
				using (RegistryKey key = Registry.LocalMachine.OpenSubKey(registryPathForRemoval))
				{
					if (key != null)
					{
						foreach (string subKeyName in key.GetSubKeyNames())
						{
							using (RegistryKey subKey = key.OpenSubKey(subKeyName))
							{
								if (subKey != null)
								{
									string displayName = null;
									string displayVersion = null;

									if (subKey.GetValue("DisplayName") != null)
									{
										displayName = subKey.GetValue("DisplayName").ToString();
									}

									if (subKey.GetValue("DisplayVersion") != null)
									{
										displayVersion = subKey.GetValue("DisplayVersion").ToString();
										session.Log("CheckEarlierVersion _DisplayVersionValue:{0}", displayVersion);
									}
									if (displayName != null && displayName.ToLower().Equals(applicationName.ToLower()) && displayVersion != null && displayVersion.Equals(applicationVersion))
									{
										MessageBox.Show("User Directly Can't Upgrade from " + displayVersion + " Version. Please First try to Install Intermidiate File then Try this File");
										shouldUpgrade = false;
									}
								}
							}
						}
					}
					else
					{
						session.Log("Registry key not found.");
					}
				}
				session.Log("End CheckEarlierVersion");
				if (shouldUpgrade)
				{ return ActionResult.Success; }
				else
				{ return ActionResult.Failure; }
			}
			catch (Exception exception)
			{
				session.Log("CheckEarlierVersion failed {0}; Stack: {1}", exception.Message, exception.StackTrace);
				return ActionResult.Failure;
			}
		}

		[CustomAction]
		public static ActionResult ValidateApplicationVersion(Session session)
		{
			session.Log("Begin CheckEarlierVersion");
			
			bool shouldUpgrade = true;
			string registryPath = Environment.Is64BitOperatingSystem
					? @"SOFTWARE\Wow6432Node\ValteMex\Network Topology Mapper"
					: @"SOFTWARE\ValteMex\Network Topology Mapper";
			var registryKey = Registry.LocalMachine.OpenSubKey(registryPath);
			object versionValue = registryKey == null ? null : registryKey.GetValue("Version");
			try
			{
				// If the key exists but has no Version value, versionValue is null, ToString
				// throws, and the catch returns Failure.
				if (registryKey != null)
				{
					session.Log("CheckEarlierVersion versionValue:{0}", versionValue);
					if (Version.Parse(versionValue.ToString()) < Version.Parse("2.3.0.0"))
					{
						MessageBox.Show("Upgrading your NTM version (2.2.2.816) directly to NTM 2.4 is not supported. Please upgrade to NTM 2.3 first, and then upgrade to 2.4.0 or 2.4.1", "Alert", MessageBoxButtons.OK, MessageBoxIcon.Stop, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
						shouldUpgrade = false;
					}

					if (Version.Parse(versionValue.ToString()) == Version.Parse("2.3.0.50171"))
					{
						MessageBox.Show("Direct upgrades to NTM 2.4.3 and later are only supported from NTM 2.4. Upgrade to NTM 2.4 first and then upgrade to the latest NTM version.", "Alert", MessageBoxButtons.OK, MessageBoxIcon.Stop, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
						shouldUpgrade = false;
					}
				}
				else
				{
					session.Log("Registry key not found.");
				}
				session.Log("End CheckEarlierVersion");
				if (shouldUpgrade)
				{ return ActionResult.Success; }
				else
				{ return ActionResult.Failure; }
			}
			catch (Exception exception)
			{
				session.Log("CheckEarlierVersion failed {0}; Stack: {1}", exception.Message, exception.StackTrace);
				return ActionResult.Failure;
			}
		}
		
		/// <summary>
		/// It is also called directly from CertificateCheckAndInstall, so any exception it throws
		/// fails that action.
		/// </summary>
		[CustomAction]
		public static ActionResult ApplyAdminPrivilege(Session session)
		{
			// Both shortcut paths are fixed names under the all-users desktop and Start menu. The
			// files are not checked here; any failure reading or writing them happens inside
			// PowerShell and shows up only in its error output and exit code.
			var desktopShortcutPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonDesktopDirectory), "Network Topology Mapper.lnk");
			var startMenuShortcutPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonStartMenu), "Programs", "ValteMex Network Topology Mapper", "Network Topology Mapper.lnk");
			string[] shortcutPaths = new string[]
				{
					desktopShortcutPath,
					startMenuShortcutPath
				};

			foreach (var shortcutPath in shortcutPaths)
            {
				// Single quotes in the path are doubled, which is how a PowerShell single-quoted
				// literal escapes them. The script reads the shortcut, ORs 0x20 into the byte at
				// index 21 and writes the file back, so a second run leaves the same bytes.
				var powerShellScript = "$ShortcutPath = '" + shortcutPath.Replace("'", "''") + "'\r\n" +
						"$Bytes = [System.IO.File]::ReadAllBytes($ShortcutPath)\r\n" +
						"$Bytes[21] = $Bytes[21] -bor 0x20 \r\n" +
						" [System.IO.File]::WriteAllBytes($ShortcutPath, $Bytes)\r\n";
            
				// Redirecting output and error requires UseShellExecute false, and CreateNoWindow
				// keeps a console from appearing.
				Process powerShellProcess = Process.Start(new ProcessStartInfo
				{
					FileName = "powershell.exe",
					Arguments = "-NoProfile -ExecutionPolicy Bypass -Command \"" + powerShellScript + "\"",
					UseShellExecute = false,
					RedirectStandardOutput = true,
					Verb = "runas",
					RedirectStandardError = true,
					CreateNoWindow = true
				});
				try
				{
					if (powerShellProcess == null)
					{
						
						session.Log("Failed to start Powershell");
					}

					// Both streams are read to the end before WaitForExit, so the child is not
					// left stalled writing to a full pipe while this method waits.
					string output = powerShellProcess.StandardOutput.ReadToEnd();
					string error = powerShellProcess.StandardError.ReadToEnd();
					powerShellProcess.WaitForExit();
					// A nonzero exit code is only logged. The loop goes on with the next path, and
					// the method still returns Success.
					if (powerShellProcess.ExitCode != 0)
					{
						session.Log("Powershell custom action Error Run as admin:" + error);
					}
					session.Log("Powershell executed sucessfully");
				}
				finally
				{
					if (powerShellProcess != null)
					{
						powerShellProcess.Dispose();
					}
				}
			}
			return ActionResult.Success;

		}

        /// <summary>
        /// When the registry key checked here is absent, deletes the service named in serviceName
        /// with sc delete and waits for it. When the key exists nothing is removed, and the display
        /// name comparison only adds a log line. Every path except an exception returns Success,
        /// including a nonzero sc exit code, which is only logged.
        /// </summary>
        [CustomAction]
        public static ActionResult CheckHCOInstallationAndCleanupService(Session session)
        {
            session.Log("Begin CheckHCOInstallation");

            string registryPath = Environment.Is64BitOperatingSystem
                    ? @"SOFTWARE\Wow6432Node\ValteMex\Orion\AP Monitor"
                    : @"SOFTWARE\ValteMex\Orion\AP Monitor";
            using (var registryKey = Registry.LocalMachine.OpenSubKey(registryPath))
            {
                object versionValue = registryKey == null ? null : registryKey.GetValue("ProductDisplayName");
                try
                {
                    if (registryKey != null)
                    {
                        session.Log("CheckHCOInstallation displayName:{0}", versionValue);
                        if (versionValue != null && versionValue.ToString().Equals(ValteMexPlatformDisplayName))
                        {
                            session.Log("Registry key found.");
                        }
                    }
                    else
                    {
                        string serviceName = "SWJobEngineSvc2";
                        using (Process process = new Process())
                        {
                            process.StartInfo.FileName = "sc";
                            // The service name is quoted in the argument string, and an sc exit
                            // code of 0 is treated as a successful deletion.
                            process.StartInfo.Arguments = $"delete \"{serviceName}\"";
                            process.StartInfo.Verb = "runas";
                            process.Start();
                            process.WaitForExit();

                            if (process.ExitCode == 0)
                            {
                                session.Log("Service deleted successfully.");
                                return ActionResult.Success;
                            }
                            else
                            {
                                session.Log($"Failed to delete service. Exit code: {process.ExitCode}");
                            }
                        }
                    }
                    session.Log("End CheckHCOInstallation");
                    return ActionResult.Success;
                }
                catch (Exception exception)
                {
                    session.Log("CheckHCOInstallation failed {0}; Stack: {1}", exception.Message, exception.StackTrace);
                    return ActionResult.Failure;
                }
            }
        }
    }
}
