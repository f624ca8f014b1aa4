using System;
using System.Data;
using ValteMex.Orion.Core.Common;

namespace ValteMex.Data.Providers.Orion.OrionDAL
{
    /// <summary>
    /// Web account rights, read from the Orion.Accounts entity of the Information Service.
    /// </summary>
    public static class AccountDAL
    {
        /// <summary>
        /// False for an unknown account; account IDs compare ignoring case.
        /// </summary>
        public static bool UserIsAllowedToManageNodes(string accountId)
        {
            DataTable accounts = InProcessInformationServiceProxy.Default.Query("SELECT AccountID, AllowNodeManagement FROM Orion.Accounts", false, true);
            foreach (DataRow account in accounts.Rows)
            {
                if (string.Equals(Convert.ToString(account["AccountID"]), accountId, StringComparison.OrdinalIgnoreCase))
                {
                    string value = Convert.ToString(account["AllowNodeManagement"]);
                    return string.Equals(value, "Y", StringComparison.OrdinalIgnoreCase) || string.Equals(value, "True", StringComparison.OrdinalIgnoreCase) || value == "1";
                }
            }
            return false;
        }
    }
}
