/*
 * Applies the license registry rights to the subkey, opened writable through RegistryTask.
 */
using System;
using System.Security.AccessControl;

using ValteMex.Licensing.Framework;

using Microsoft.Win32;
using ValteMex.Licensing.Analysis.Tasks;

namespace ValteMex.Licensing.Analysis.RepairActions
{
    /// <summary>
    /// Sets privileges of the license registry key.
    /// </summary>
    internal class SetRegistryPrivilegesRepairAction : RepairActionBase
    {
        public override string ActionName
        {
            get { return "Set registry privileges"; }
        }

        internal override void Run()
        {
            // A missing subkey counts as a failure, not something to skip, so callers see an
            // exception.
            RegistryKey key = RegistryTask.GetSwKey(true);
            if (key == null)
            {
                throw new ApplicationException("ValteMex key not found");
            }

            // The key is closed only after the rights are applied.
            RegistryUtil.SetRegistryRights(key);
            key.Close();
            Print("Registry permissions set successfully");
        }
    }
}
