/*
 * Holds the outcomes of permission checks and repairs; each result records the requested action,
 * path, principal, access, criticality, display flag and any exception.
 */
using System;
using System.Security.Principal;
using System.Windows.Forms;
using ValteMex.ConfigurationWizard.Common.WinAuthentication;

namespace ValteMex.ConfigurationWizard.Common
{
    public enum PermissionManagerActions
    {
        Check,
        Repair
    }

    public interface IPermissionInfo
    {
        /// <summary>
        /// Check and repair results are kept in separate arrays, each with its own error counter
        /// alongside.
        /// </summary>
        IPermissionResult[] RepairResults { get; set; }
        IPermissionResult[] CheckResults { get; set; }
        string FailureInfo { get; set; }
        int RepairErrors { get; set; }
        int CheckErrors { get; set; }
    }

    public interface IPermissionResult
    {
        bool Succeeded { get; }
        string Details { get; }
        PermissionManagerActions RequestedAction { get; }
        bool DisplayInResults { get; }

        string Access { get; }
        string Path { get; }
        string Principal { get; }
        
        bool IsCritical { get; }

        Exception Error { get; }
    }
}
