/*
 * Reads and writes rows of the dbo.Accounts table, moving 43 columns between the database and
 * Account objects. UpdateAccounts and InsertAccounts each get one text command from the
 * ISqlHelper. For each Account in the input they reset its parameters, bind every property through
 * the AddWithValueEx overloads so that nulls go out as DBNull, and execute it once. GetAccounts
 * runs a single SELECT and builds an Account from each row by column position, turning DBNull back
 * into null. The only state the methods share is the injected ISqlHelper, and nothing read or
 * written is kept between calls.
 */
using System;
using System.Collections.Generic;
using ValteMex.Orion.Core.Common;
using System.Data;

namespace ValteMex.ConfigurationWizard.Common.DAL
{
    /// <summary>
    /// Gives whole-row access to dbo.Accounts with no filtering, paging or partial updates: callers
    /// pass or receive complete Account objects.
    /// </summary>
    public class AccountsDAL
    {
        /// <summary>
        /// Creates and runs every command in this class; it is set once by the constructor and used
        /// by all three methods.
        /// </summary>
        private ISqlHelper sqlHelper;
        /// <summary>
        /// The helper is stored without a null check, so a null argument only shows up as a
        /// NullReferenceException when a method first uses it.
        /// </summary>
        public AccountsDAL(ISqlHelper sqlHelper)
        {
            this.sqlHelper = sqlHelper;
        }

        /// <summary>
        /// Overwrites stored accounts with the given objects, matching each one to its row by
        /// AccountId.
        /// </summary>
        public void UpdateAccounts(IEnumerable<Account> values)
        {
            // Every column except the key is assigned, including PasswordHash and LastLogin, so
            // each Account must carry its full current state; a null property writes NULL over
            // whatever the row held.
            const string sql = @"
UPDATE [dbo].[Accounts]
   SET [PasswordHash] = @PasswordHash
      ,[Expires] = @Expires
      ,[AccountEnabled] = @AccountEnabled
      ,[MenuName] = @MenuName
      ,[HomePageViewID] = @HomePageViewId
      ,[DefaultNetObjectID] = @DefaultNetObjectId
      ,[DefaultNetObject] = @DefaultNetObject
      ,[SummaryViewID] = @SummaryViewId
      ,[NodeDetailsViewID] = @NodeDetailsViewId
      ,[ContainerDetailsViewID] = @ContainerDetailsViewId
      ,[InterfaceDetailsViewID] = @InterfaceDetailsViewId
      ,[VolumeDetailsViewID] = @VolumeDetailsViewId
      ,[BBSummaryViewID] = @BBSummaryViewId
      ,[ModemDetailsViewID] = @ModemDetailsViewId
      ,[WirelessClientViewID] = @WirelessClientViewId
      ,[WirelessSessionViewID] = @WirelessSessionViewId
      ,[ApplicationViewID] = @ApplicationViewId
      ,[NetworkServiceViewID] = @NetworkServiceViewId
      ,[AllowAdmin] = @AllowAdmin
      ,[AllowNodeManagement] = @AllowNodeManagement
      ,[AllowMapManagement] = @AllowMapManagement
      ,[AllowCustomize] = @AllowCustomize
      ,[AllowEventClear] = @AllowEventClear
      ,[AllowReportManagement] = @AllowReportManagement
      ,[AllowAlertManagement] = @AllowAlertManagement
      ,[AllowUnmanage] = @AllowUnmanage
      ,[AllowDisableAction] = @AllowDisableAction
      ,[AllowDisableAlert] = @AllowDisableAlert
      ,[AllowDisableAllActions] = @AllowDisableAllActions
      ,[LastLogin] = @LastLogin
      ,[ReportFolder] = @ReportFolder
      ,[LimitationID1] = @LimitationId1
      ,[LimitationID2] = @LimitationId2
      ,[LimitationID3] = @LimitationId3
      ,[ToolsetIntegration] = @ToolsetIntegration
      ,[DisableSessionTimeout] = @DisableSessionTimeout
      ,[AlertSound] = @AlertSound
      ,[AccountType] = @AccountType
      ,[GroupInfo] = @GroupInfo
      ,[GroupPriority] = @GroupPriority
      ,[AccountSID] = @AccountSId
      ,[ActiveAlertDetailsViewID] = @ActiveAlertDetailsViewId
 WHERE [AccountID] = @AccountId";
            // One command object serves every row in the loop and is disposed when the loop ends
            // or an exception leaves it.
            using (var cmd = this.sqlHelper.GetTextCommand(sql))
            {
                // Rows are sent one statement at a time in enumeration order. If one throws, the
                // loop stops and the rows before it have already been executed. An empty sequence
                // executes nothing, and a null sequence throws here.
                foreach (var value in values)
                {
                    // The command is reused, so without clearing, the second row would add a
                    // second full set of parameters with the same names as the first.
                    cmd.Parameters.Clear();

                    cmd.Parameters.AddWithValueEx("@PasswordHash", value.PasswordHash);
                    cmd.Parameters.AddWithValueEx("@Expires", value.Expires);
                    cmd.Parameters.AddWithValueEx("@AccountEnabled", value.AccountEnabled);
                    cmd.Parameters.AddWithValueEx("@MenuName", value.MenuName);
                    cmd.Parameters.AddWithValueEx("@HomePageViewId", value.HomePageViewId);
                    cmd.Parameters.AddWithValueEx("@DefaultNetObjectId", value.DefaultNetObjectId);
                    cmd.Parameters.AddWithValueEx("@DefaultNetObject", value.DefaultNetObject);
                    cmd.Parameters.AddWithValueEx("@SummaryViewId", value.SummaryViewId);
                    cmd.Parameters.AddWithValueEx("@NodeDetailsViewId", value.NodeDetailsViewId);
                    cmd.Parameters.AddWithValueEx("@ContainerDetailsViewId", value.ContainerDetailsViewId);
                    cmd.Parameters.AddWithValueEx("@InterfaceDetailsViewId", value.InterfaceDetailsViewId);
                    cmd.Parameters.AddWithValueEx("@VolumeDetailsViewId", value.VolumeDetailsViewId);
                    cmd.Parameters.AddWithValueEx("@BBSummaryViewId", value.BBSummaryViewId);
                    cmd.Parameters.AddWithValueEx("@ModemDetailsViewId", value.ModemDetailsViewId);
                    cmd.Parameters.AddWithValueEx("@WirelessClientViewId", value.WirelessClientViewId);
                    cmd.Parameters.AddWithValueEx("@WirelessSessionViewId", value.WirelessSessionViewId);
                    cmd.Parameters.AddWithValueEx("@ApplicationViewId", value.ApplicationViewId);
                    cmd.Parameters.AddWithValueEx("@NetworkServiceViewId", value.NetworkServiceViewId);
                    cmd.Parameters.AddWithValueEx("@AllowAdmin", value.AllowAdmin);
                    cmd.Parameters.AddWithValueEx("@AllowNodeManagement", value.AllowNodeManagement);
                    cmd.Parameters.AddWithValueEx("@AllowMapManagement", value.AllowMapManagement);
                    cmd.Parameters.AddWithValueEx("@AllowCustomize", value.AllowCustomize);
                    cmd.Parameters.AddWithValueEx("@AllowEventClear", value.AllowEventClear);
                    cmd.Parameters.AddWithValueEx("@AllowReportManagement", value.AllowReportManagement);
                    cmd.Parameters.AddWithValueEx("@AllowAlertManagement", value.AllowAlertManagement);
                    cmd.Parameters.AddWithValueEx("@AllowUnmanage", value.AllowUnmanage);
                    cmd.Parameters.AddWithValueEx("@AllowDisableAction", value.AllowDisableAction);
                    cmd.Parameters.AddWithValueEx("@AllowDisableAlert", value.AllowDisableAlert);
                    cmd.Parameters.AddWithValueEx("@AllowDisableAllActions", value.AllowDisableAllActions);
                    cmd.Parameters.AddWithValueEx("@LastLogin", value.LastLogin);
                    cmd.Parameters.AddWithValueEx("@ReportFolder", value.ReportFolder);
                    cmd.Parameters.AddWithValueEx("@LimitationId1", value.LimitationId1);
                    cmd.Parameters.AddWithValueEx("@LimitationId2", value.LimitationId2);
                    cmd.Parameters.AddWithValueEx("@LimitationId3", value.LimitationId3);
                    cmd.Parameters.AddWithValueEx("@ToolsetIntegration", value.ToolsetIntegration);
                    cmd.Parameters.AddWithValueEx("@DisableSessionTimeout", value.DisableSessionTimeout);
                    cmd.Parameters.AddWithValueEx("@AlertSound", value.AlertSound);
                    // The nullable property is turned into an int? so that the int? overload binds
                    // it: null becomes DBNull, and a value such as 2 is sent as int 2.
                    cmd.Parameters.AddWithValueEx("@AccountType", value.AccountType == null ? (int?)null : value.AccountType.Value);
                    cmd.Parameters.AddWithValueEx("@GroupInfo", value.GroupInfo);
                    cmd.Parameters.AddWithValueEx("@GroupPriority", value.GroupPriority == null ? (int?) null : value.GroupPriority.Value);
                    cmd.Parameters.AddWithValueEx("@AccountSId", value.AccountSId);
                    cmd.Parameters.AddWithValueEx("@ActiveAlertDetailsViewId", value.ActiveAlertDetailsViewId);
                    // AccountId feeds only the WHERE clause; because SqlClient matches parameters
                    // by name, binding it last has no effect on the statement.
                    cmd.Parameters.AddWithValueEx("@AccountId", value.AccountId);

                    // The affected-row count is not read, so an Account whose AccountId has no
                    // matching row updates nothing and raises no error.
                    this.sqlHelper.ExecuteNonQuery(cmd);
                }
            }
        }

        /// <summary>
        /// Adds one new row per given Account, using the same parameter binding as UpdateAccounts.
        /// </summary>
        public void InsertAccounts(IEnumerable<Account> values)
        {
            // AccountID is one of the inserted columns, so the caller supplies the key for each
            // new row instead of the database generating it.
            const string insert = @"INSERT INTO [dbo].[Accounts]
           ([AccountID]
           ,[PasswordHash]
           ,[Expires]
           ,[AccountEnabled]
           ,[MenuName]
           ,[HomePageViewID]
           ,[DefaultNetObjectID]
           ,[DefaultNetObject]
           ,[SummaryViewID]
           ,[NodeDetailsViewID]
           ,[ContainerDetailsViewID]
           ,[InterfaceDetailsViewID]
           ,[VolumeDetailsViewID]
           ,[BBSummaryViewID]
           ,[ModemDetailsViewID]
           ,[WirelessClientViewID]
           ,[WirelessSessionViewID]
           ,[ApplicationViewID]
           ,[NetworkServiceViewID]
           ,[AllowAdmin]
           ,[AllowNodeManagement]
           ,[AllowMapManagement]
           ,[AllowCustomize]
           ,[AllowEventClear]
           ,[AllowReportManagement]
           ,[AllowAlertManagement]
           ,[AllowUnmanage]
           ,[AllowDisableAction]
           ,[AllowDisableAlert]
           ,[AllowDisableAllActions]
           ,[LastLogin]
           ,[ReportFolder]
           ,[LimitationID1]
           ,[LimitationID2]
           ,[LimitationID3]
           ,[ToolsetIntegration]
           ,[DisableSessionTimeout]
           ,[AlertSound]
           ,[AccountType]
           ,[GroupInfo]
           ,[GroupPriority]
           ,[AccountSID]
           ,[ActiveAlertDetailsViewID])
     VALUES
           (@AccountId
           ,@PasswordHash
           ,@Expires
           ,@AccountEnabled
           ,@MenuName
           ,@HomePageViewId
           ,@DefaultNetObjectId
           ,@DefaultNetObject
           ,@SummaryViewId
           ,@NodeDetailsViewId
           ,@ContainerDetailsViewId
           ,@InterfaceDetailsViewId
           ,@VolumeDetailsViewId
           ,@BBSummaryViewId
           ,@ModemDetailsViewId
           ,@WirelessClientViewId
           ,@WirelessSessionViewId
           ,@ApplicationViewId
           ,@NetworkServiceViewId
           ,@AllowAdmin
           ,@AllowNodeManagement
           ,@AllowMapManagement
           ,@AllowCustomize
           ,@AllowEventClear
           ,@AllowReportManagement
           ,@AllowAlertManagement
           ,@AllowUnmanage
           ,@AllowDisableAction
           ,@AllowDisableAlert
           ,@AllowDisableAllActions
           ,@LastLogin
           ,@ReportFolder
           ,@LimitationId1
           ,@LimitationId2
           ,@LimitationId3
           ,@ToolsetIntegration
           ,@DisableSessionTimeout
           ,@AlertSound
           ,@AccountType
           ,@GroupInfo
           ,@GroupPriority
           ,@AccountSId
           ,@ActiveAlertDetailsViewId)";

            // As in UpdateAccounts, one command is shared by every row and disposed when the loop
            // ends or an exception leaves it.
            using (var cmd = this.sqlHelper.GetTextCommand(insert))
            {
                foreach (var value in values)
                {
                    // Clearing removes the previous row's parameters before this row's values are
                    // bound under the same names.
                    cmd.Parameters.Clear();
                    
                    cmd.Parameters.AddWithValueEx("@PasswordHash", value.PasswordHash);
                    cmd.Parameters.AddWithValueEx("@Expires", value.Expires);
                    cmd.Parameters.AddWithValueEx("@AccountEnabled", value.AccountEnabled);
                    cmd.Parameters.AddWithValueEx("@MenuName", value.MenuName);
                    cmd.Parameters.AddWithValueEx("@HomePageViewId", value.HomePageViewId);
                    cmd.Parameters.AddWithValueEx("@DefaultNetObjectId", value.DefaultNetObjectId);
                    cmd.Parameters.AddWithValueEx("@DefaultNetObject", value.DefaultNetObject);
                    cmd.Parameters.AddWithValueEx("@SummaryViewId", value.SummaryViewId);
                    cmd.Parameters.AddWithValueEx("@NodeDetailsViewId", value.NodeDetailsViewId);
                    cmd.Parameters.AddWithValueEx("@ContainerDetailsViewId", value.ContainerDetailsViewId);
                    cmd.Parameters.AddWithValueEx("@InterfaceDetailsViewId", value.InterfaceDetailsViewId);
                    cmd.Parameters.AddWithValueEx("@VolumeDetailsViewId", value.VolumeDetailsViewId);
                    cmd.Parameters.AddWithValueEx("@BBSummaryViewId", value.BBSummaryViewId);
                    cmd.Parameters.AddWithValueEx("@ModemDetailsViewId", value.ModemDetailsViewId);
                    cmd.Parameters.AddWithValueEx("@WirelessClientViewId", value.WirelessClientViewId);
                    cmd.Parameters.AddWithValueEx("@WirelessSessionViewId", value.WirelessSessionViewId);
                    cmd.Parameters.AddWithValueEx("@ApplicationViewId", value.ApplicationViewId);
                    cmd.Parameters.AddWithValueEx("@NetworkServiceViewId", value.NetworkServiceViewId);
                    cmd.Parameters.AddWithValueEx("@AllowAdmin", value.AllowAdmin);
                    cmd.Parameters.AddWithValueEx("@AllowNodeManagement", value.AllowNodeManagement);
                    cmd.Parameters.AddWithValueEx("@AllowMapManagement", value.AllowMapManagement);
                    cmd.Parameters.AddWithValueEx("@AllowCustomize", value.AllowCustomize);
                    cmd.Parameters.AddWithValueEx("@AllowEventClear", value.AllowEventClear);
                    cmd.Parameters.AddWithValueEx("@AllowReportManagement", value.AllowReportManagement);
                    cmd.Parameters.AddWithValueEx("@AllowAlertManagement", value.AllowAlertManagement);
                    cmd.Parameters.AddWithValueEx("@AllowUnmanage", value.AllowUnmanage);
                    cmd.Parameters.AddWithValueEx("@AllowDisableAction", value.AllowDisableAction);
                    cmd.Parameters.AddWithValueEx("@AllowDisableAlert", value.AllowDisableAlert);
                    cmd.Parameters.AddWithValueEx("@AllowDisableAllActions", value.AllowDisableAllActions);
                    cmd.Parameters.AddWithValueEx("@LastLogin", value.LastLogin);
                    cmd.Parameters.AddWithValueEx("@ReportFolder", value.ReportFolder);
                    cmd.Parameters.AddWithValueEx("@LimitationId1", value.LimitationId1);
                    cmd.Parameters.AddWithValueEx("@LimitationId2", value.LimitationId2);
                    cmd.Parameters.AddWithValueEx("@LimitationId3", value.LimitationId3);
                    cmd.Parameters.AddWithValueEx("@ToolsetIntegration", value.ToolsetIntegration);
                    cmd.Parameters.AddWithValueEx("@DisableSessionTimeout", value.DisableSessionTimeout);
                    cmd.Parameters.AddWithValueEx("@AlertSound", value.AlertSound);
                    // Both short-valued properties are mapped to int? so that the int? overload
                    // binds them, with null sent as DBNull.
                    cmd.Parameters.AddWithValueEx("@AccountType", value.AccountType == null ? (int?)null : value.AccountType.Value);
                    cmd.Parameters.AddWithValueEx("@GroupInfo", value.GroupInfo);
                    cmd.Parameters.AddWithValueEx("@GroupPriority", value.GroupPriority == null ? (int?)null : value.GroupPriority.Value);
                    cmd.Parameters.AddWithValueEx("@AccountSId", value.AccountSId);
                    cmd.Parameters.AddWithValueEx("@ActiveAlertDetailsViewId", value.ActiveAlertDetailsViewId);
                    // @AccountId comes first in the VALUES list but is bound last; parameters are
                    // matched by name, so the order of these calls does not matter.
                    cmd.Parameters.AddWithValueEx("@AccountId", value.AccountId);

                    // Each row is its own statement. An exception from one row ends the loop, and
                    // rows earlier in the sequence have already been executed.
                    this.sqlHelper.ExecuteNonQuery(cmd);
                }
            }
        }

        /// <summary>
        /// Loads every row of dbo.Accounts into a new list. An empty table gives an empty list,
        /// never null.
        /// </summary>
        public IList<Account> GetAccounts()
        {
            // With no WHERE or ORDER BY, all rows come back in an order the server chooses. The
            // column order here fixes the ordinals 0 to 42 read below, so inserting or moving a
            // column shifts every index after it.
            const string select = @"SELECT [AccountID]
      ,[PasswordHash]
      ,[Expires]
      ,[AccountEnabled]
      ,[MenuName]
      ,[HomePageViewID]
      ,[DefaultNetObjectID]
      ,[DefaultNetObject]
      ,[SummaryViewID]
      ,[NodeDetailsViewID]
      ,[ContainerDetailsViewID]
      ,[InterfaceDetailsViewID]
      ,[VolumeDetailsViewID]
      ,[BBSummaryViewID]
      ,[ModemDetailsViewID]
      ,[WirelessClientViewID]
      ,[WirelessSessionViewID]
      ,[ApplicationViewID]
      ,[NetworkServiceViewID]
      ,[AllowAdmin]
      ,[AllowNodeManagement]
      ,[AllowMapManagement]
      ,[AllowCustomize]
      ,[AllowEventClear]
      ,[AllowReportManagement]
      ,[AllowAlertManagement]
      ,[AllowUnmanage]
      ,[AllowDisableAction]
      ,[AllowDisableAlert]
      ,[AllowDisableAllActions]
      ,[LastLogin]
      ,[ReportFolder]
      ,[LimitationID1]
      ,[LimitationID2]
      ,[LimitationID3]
      ,[ToolsetIntegration]
      ,[DisableSessionTimeout]
      ,[AlertSound]
      ,[AccountType]
      ,[GroupInfo]
      ,[GroupPriority]
      ,[AccountSID]
      ,[ActiveAlertDetailsViewID]
  FROM [dbo].[Accounts]";

            // The list is created before the query runs, so the method returns an empty list
            // rather than null when no rows come back.
            var result = new List<Account>();

            using (var cmd = this.sqlHelper.GetTextCommand(select))
            {
                // The reader is disposed before the command, and every row is copied into an
                // Account before the reader closes.
                using (var reader = this.sqlHelper.ExecuteReader(cmd))
                {
                    while (reader.Read())
                    {
                        // Columns are read by position, not by name. Nullable numeric and date
                        // columns are checked against DBNull first because GetInt32, GetInt16 and
                        // GetDateTime throw on a null value; for example, a NULL in column 5 gives
                        // HomePageViewId null, and 12 gives 12. Those getters do not convert
                        // types, so AccountType and GroupPriority need smallint columns for
                        // GetInt16. Text columns use "as string", which gives null for DBNull and
                        // for any non-string value. VolumeDetailsViewId is the exception: whatever
                        // value column 12 holds is turned into text through ToString.
                        var account = new Account
                        {
                            AccountId = reader[0] as string,
                            PasswordHash = reader[1] as string,
                            Expires = reader[2] == DBNull.Value ? (DateTime?) null : reader.GetDateTime(2),
                            AccountEnabled = reader[3] as string,
                            MenuName = reader[4] as string,
                            HomePageViewId = reader[5] == DBNull.Value ? (int?)null : reader.GetInt32(5),
                            DefaultNetObjectId = reader[6] as string,
                            DefaultNetObject = reader[7] as string,
                            SummaryViewId = reader[8] == DBNull.Value ? (int?)null : reader.GetInt32(8),
                            NodeDetailsViewId = reader[9] == DBNull.Value ? (int?)null : reader.GetInt32(9),
                            ContainerDetailsViewId = reader[10] == DBNull.Value ? (int?)null :reader.GetInt32(10),
                            InterfaceDetailsViewId = reader[11] == DBNull.Value ? (int?)null :reader.GetInt32(11),
                            VolumeDetailsViewId = reader[12] == DBNull.Value ? null : reader[12].ToString(),
                            BBSummaryViewId = reader[13] == DBNull.Value ? (int?)null :reader.GetInt32(13),
                            ModemDetailsViewId = reader[14] == DBNull.Value ? (int?)null :reader.GetInt32(14),
                            WirelessClientViewId = reader[15] == DBNull.Value ? (int?)null :reader.GetInt32(15),
                            WirelessSessionViewId = reader[16] == DBNull.Value ? (int?)null :reader.GetInt32(16),
                            ApplicationViewId = reader[17] == DBNull.Value ? (int?)null :reader.GetInt32(17),
                            NetworkServiceViewId = reader[18] == DBNull.Value ? (int?)null :reader.GetInt32(18),
                            AllowAdmin = reader[19] as string,
                            AllowNodeManagement = reader[20] as string,
                            AllowMapManagement = reader[21] as string,
                            AllowCustomize = reader[22] as string,
                            AllowEventClear = reader[23] as string,
                            AllowReportManagement = reader[24] as string,
                            AllowAlertManagement = reader[25] as string,
                            AllowUnmanage = reader[26] as string,
                            AllowDisableAction = reader[27] as string,
                            AllowDisableAlert = reader[28] as string,
                            AllowDisableAllActions = reader[29] as string,
                            LastLogin = reader[30] == DBNull.Value ? (DateTime?)null : reader.GetDateTime(30),
                            ReportFolder = reader[31] as string,
                            LimitationId1 = reader[32] == DBNull.Value ? (int?)null : reader.GetInt32(32),
                            LimitationId2 = reader[33] == DBNull.Value ? (int?)null : reader.GetInt32(33),
                            LimitationId3 = reader[34] == DBNull.Value ? (int?)null : reader.GetInt32(34),
                            ToolsetIntegration = reader[35] as string,
                            DisableSessionTimeout = reader[36] as string,
                            AlertSound = reader[37] as string,
                            AccountType = reader[38] == DBNull.Value ? (short?)null : reader.GetInt16(38),
                            GroupInfo = reader[39] as string,
                            GroupPriority = reader[40] == DBNull.Value ? (short?)null : reader.GetInt16(40),
                            AccountSId = reader[41] as string,
                            ActiveAlertDetailsViewId = reader[42] == DBNull.Value ? (int?)null : reader.GetInt32(42)
                        };

                        // One Account is added per row read, so the list keeps the order in which
                        // the server returned the rows.
                        result.Add(account);
                    }
                }
            }

            // The caller gets a fully loaded list with no open reader or connection tied to it.
            return result;
        }
    }
}
