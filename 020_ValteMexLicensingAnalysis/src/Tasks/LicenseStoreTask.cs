/*
 * Defines where the license store file lives and logs its state: whether the store folder and file
 * exist, the file's size and timestamps, and the access rules on the file. LicenseStoreFileName is
 * also used by other tasks and by the repair actions, so all of them act on the same path. Details
 * beyond existence are logged only when the file exists.
 */
using System.Collections.Generic;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;
using ValteMex.Logging;
using ValteMex.Licensing.Framework.Store;


namespace ValteMex.Licensing.Analysis.Tasks
{
    /// <summary>
    /// Contains information about license store.
    /// </summary>
    class LicenseStoreTask : TaskBase
    {
        private const string storeFileName = "license.dat";
        
        public override string TaskName
        {
            get { return "License Store Task"; }
        }        

        /// <summary>
        /// Built from LicenseStoreDAL.StoreRootPath and "license.dat" on every read, so it follows
        /// the current root path.
        /// </summary>
        internal static string LicenseStoreFileName
        {
            get
            {
                return Path.Combine(LicenseStoreDAL.StoreRootPath, storeFileName);
            }
        }
                
        internal override void Run()
        {
            string storeRoot = LicenseStoreDAL.StoreRootPath;
            // A missing folder is only reported; the file checks below still run and will show the
            // file as absent.
            if (!Directory.Exists(storeRoot))
            {
                PrintFormat("ValteMex common appdata directory does not exist. [{0}]", storeRoot);
            }
                                               
            // now print file attributes
            FileInfo fileInfo = new FileInfo(LicenseStoreFileName);
            Print("License store location", fileInfo.FullName);
            // When false, size, times and permissions are skipped, since reading a missing file's
            // length throws.
            bool storeExists = File.Exists(fileInfo.FullName);
            Print("License store exists", storeExists);
            if (storeExists)
            {                
                Print("License store size (bytes)", fileInfo.Length);
                Print("License store - Creation Time", fileInfo.CreationTime);
                Print("License store - Creation Time UTC", fileInfo.CreationTimeUtc);
                Print("License store - Last access time", fileInfo.LastAccessTime);
                Print("License store - Last access time UTC", fileInfo.LastAccessTimeUtc);
                Print("License store - Last write time", fileInfo.LastWriteTime);
                Print("License store - Last write time UTC", fileInfo.LastWriteTimeUtc);

                this.CheckPrivileges(fileInfo);
            }
        }

        #region Privilege check code

        /// <summary>
        /// Collects explicit and inherited rules with identities translated to account names; each
        /// is cast to FileSystemAccessRule, the rule type file security returns.
        /// </summary>
        internal static List<FileSystemAccessRule> GetFileAccessRules(FileInfo fileInfo)
        {
            List<FileSystemAccessRule> rules = new List<FileSystemAccessRule>();
            FileSecurity security = fileInfo.GetAccessControl(AccessControlSections.Access);
            AuthorizationRuleCollection col = security.GetAccessRules(true, true, typeof(NTAccount));
            foreach (AuthorizationRule fs in col)
            {
                rules.Add((FileSystemAccessRule)fs);
            }
            return rules;
        }

        private void CheckPrivileges(FileInfo fileInfo)
        {
            List<FileSystemAccessRule> rules = GetFileAccessRules(fileInfo);
            foreach (FileSystemAccessRule rule in rules)
            {
                
                // One line per rule, for example Identity: [BUILTIN\Administrators], Rights:
                // [FullControl], Access: [Allow].
                string identity = rule.IdentityReference.Value;

                string message =
                    string.Format("Identity: [{0}], Rights: [{1}], Access: [{2}]",
                              identity, rule.FileSystemRights,
                              rule.AccessControlType);

                Print("License store - Privilege", message);
            }
        }

        #endregion
    }
}
