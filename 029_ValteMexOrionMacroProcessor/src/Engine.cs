/*
 * Looks up interface-type and vendor names in a Jet database file in the install folder, behind a
 * process-wide license flag. Every lookup opens its own OLE DB connection through
 * TryOpenNewDiscoveryDBConnection, runs one parameterised scalar query, and disposes the command
 * and connection before it returns. The connection string, the last connection error and the
 * license flag are static, so all Engine instances share them. License must be set with a matching
 * value before any lookup returns data. Database errors are caught and turned into an empty string
 * or "Unknown".
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Text;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace ValteMex.Orion.MacroProcessor
{
    internal sealed class Engine
    {
        /// <summary>
        /// Message of the last failed connection attempt, after a fixed prefix.
        /// </summary>
        private static string mDiscoveryDB_Error;

        private static bool mLicensed;

        /// <summary>
        /// Built on first use and reused by every later connection.
        /// </summary>
        private static string mConnectionString;

        public Engine()
        {
        }

        /// <summary>
        /// On success stores an open connection in DatabaseConnection and returns true; the caller
        /// then owns that connection and must dispose it. On any failure returns false and leaves
        /// DatabaseConnection unchanged. It also records the message in mDiscoveryDB_Error and
        /// disposes the partly created connection.
        /// </summary>
        private static bool TryOpenNewDiscoveryDBConnection(ref OleDbConnection DatabaseConnection)
        {
            bool flag = false;
            OleDbConnection oleDbConnection = null;
            try
            {
                if (mConnectionString == null)
                {
                    StringBuilder stringBuilder = new StringBuilder(300);
                    stringBuilder.Append("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=");
                    stringBuilder.Append(CommonFunctions.AppDotPath());
                    stringBuilder.Append("\\SWDiscovery.cfg");
                    // Share Deny None lets other connections and processes open the same file at
                    // the same time.
                    stringBuilder.Append(";Mode=Share Deny None;Jet OLEDB:Database Password=DISCOVERY_DB_PASSWORD");
                    mConnectionString = stringBuilder.ToString();
                }
                oleDbConnection = new OleDbConnection(mConnectionString);
                oleDbConnection.Open();
                if (oleDbConnection.State.Equals(ConnectionState.Open))
                {
                    DatabaseConnection = oleDbConnection;
                    flag = true;
                }
            }
            catch (Exception exception)
            {
                ProjectData.SetProjectError(exception);
                Exception exception1 = exception;
                Engine.mDiscoveryDB_Error = "Could not open Discovery.cfg \r\r" + exception1.Message;
                if (oleDbConnection != null)
                {
                    try
                    {
                        oleDbConnection.Dispose();
                    }
                    catch (Exception exception2)
                    {
                        ProjectData.SetProjectError(exception2);
                        ProjectData.ClearProjectError();
                    }
                    oleDbConnection = null;
                }
                ProjectData.ClearProjectError();
            }
            return flag;
        }

        /// <summary>
        /// Sets the shared flag to true only when the value contains both "4072" and "SW", and to
        /// false otherwise, so a later assignment can also clear it.
        /// </summary>
        public string License
        {
            set
            {
                Engine.mLicensed = (!value.Contains("4072") || !value.Contains("SW") ? false : true);
            }
        }

        public bool Licensed
        {
            get
            {
                return Engine.mLicensed;
            }
        }

        /// <summary>
        /// Returns the trimmed Name from the first InterfaceTypes row whose Type equals
        /// interfaceType. The result is an empty string when unlicensed, when the database cannot
        /// be opened or when the query throws. The return inside the try still runs the finally
        /// block, which detaches, clears and disposes the command and then disposes the connection.
        /// </summary>
        public string LookupInterfaceTypeName(int interfaceType)
        {
            string str;
            if (Licensed)
            {
                OleDbConnection oleDbConnection = null;
                if (Engine.TryOpenNewDiscoveryDBConnection(ref oleDbConnection))
                {
                    OleDbCommand oleDbCommand = null;
                    try
                    {
                        oleDbCommand = new OleDbCommand("Select TOP 1 Name From InterfaceTypes Where Type = @InterfaceType", oleDbConnection);
                        // OLE DB binds parameters by position, so this single parameter fills the
                        // query's only placeholder.
                        oleDbCommand.Parameters.Add("@InterfaceType", OleDbType.Integer).Value = interfaceType;
                        return Conversions.ToString(oleDbCommand.ExecuteScalar()).Trim();
                    }
                    catch (Exception exception)
                    {
                        ProjectData.SetProjectError(exception);
                        ProjectData.ClearProjectError();
                    }
                    finally
                    {
                        if (oleDbCommand != null)
                        {
                            oleDbCommand.Connection = null;
                            OleDbCommand item = oleDbCommand;
                            item.Parameters.Clear();
                            item.Dispose();
                        }
                        oleDbConnection.Dispose();
                    }
                }
            }
            str = string.Empty;
            return str;
        }

        /// <summary>
        /// Same flow as LookupInterfaceTypeName, but it reads the Description column. The
        /// parameter's name differs in case from the query's, which has no effect because binding
        /// is by position.
        /// </summary>
        public string LookupInterfaceTypeDescription(int interfaceType)
        {
            string str;
            if (Licensed)
            {
                OleDbConnection oleDbConnection = null;
                if (Engine.TryOpenNewDiscoveryDBConnection(ref oleDbConnection))
                {
                    OleDbCommand oleDbCommand = null;
                    try
                    {
                        oleDbCommand = new OleDbCommand("Select TOP 1 Description From InterfaceTypes Where Type = @interfaceType", oleDbConnection);
                        oleDbCommand.Parameters.Add("@InterfaceType", OleDbType.Integer).Value = interfaceType;
                        return Conversions.ToString(oleDbCommand.ExecuteScalar()).Trim();
                    }
                    catch (Exception exception)
                    {
                        ProjectData.SetProjectError(exception);
                        str = string.Empty;
                        ProjectData.ClearProjectError();                        
                    }
                    finally
                    {
                        if (oleDbCommand != null)
                        {
                            oleDbCommand.Connection = null;
                            OleDbCommand item = oleDbCommand;
                            item.Parameters.Clear();
                            item.Dispose();
                        }
                        oleDbConnection.Dispose();
                    }
                }
            }
            str = string.Empty;
            return str;
        }

        /// <summary>
        /// Finds a vendor by longest-prefix match. The id gets a trailing dot and is queried; when
        /// no row matches, the last component is cut off and the query is repeated until a row is
        /// found or the text is empty. Example: "1.3.6.1.4.1.9.1.5" is tried as
        /// "1.3.6.1.4.1.9.1.5.", then "1.3.6.1.4.1.9.1.", then "1.3.6.1.4.1.9.", and so on. Returns
        /// "Unknown" when unlicensed, for null input, when the database cannot be opened, when
        /// nothing matches or when a query throws.
        /// </summary>
        public static string LookupMachineType(string sysObjectId)
        {
            string str;
            if (Engine.mLicensed && sysObjectId != null)
            {
                OleDbConnection oleDbConnection = null;
                if (Engine.TryOpenNewDiscoveryDBConnection(ref oleDbConnection))
                {
                    if (!sysObjectId.EndsWith("."))
                    {
                        sysObjectId = sysObjectId + ".";
                    }
                    OleDbCommand oleDbCommand = null;
                    try
                    {
                        oleDbCommand = new OleDbCommand("Select TOP 1 Vendor from Vendors Where ObjectID = @SysObjectId", oleDbConnection);
                        // One parameter object is reused, and only its Value changes on each pass.
                        OleDbParameter item = oleDbCommand.Parameters.Add("@SysObjectId", OleDbType.VarChar, 250);
                        while (sysObjectId.Length > 0)
                        {
                            item.Value = sysObjectId;
                            object obj = oleDbCommand.ExecuteScalar();
                            if (obj != null)
                            {
                                str = Conversions.ToString(obj).Trim();
                                return str;
                            }
                            else
                            {
                                // Searching back from Length - 2 skips the trailing dot, so num is
                                // the dot before the last component and the substring keeps that
                                // dot. With no earlier dot, num is -1, the text becomes empty and
                                // the loop ends.
                                int num = sysObjectId.LastIndexOf('.', checked(sysObjectId.Length - 2));
                                sysObjectId = sysObjectId.Substring(0, checked(num + 1));
                            }
                        }
                        str = "Unknown";
                        return str;
                    }
                    catch (Exception exception)
                    {
                        ProjectData.SetProjectError(exception);
                        str = "Unknown";
                        ProjectData.ClearProjectError();
                        return str;
                    }
                    finally
                    {
                        if (oleDbCommand != null)
                        {
                            oleDbCommand.Connection = null;
                            OleDbCommand item1 = oleDbCommand;
                            item1.Parameters.Clear();
                            item1.Dispose();
                        }
                        oleDbConnection.Dispose();
                    }
                }
            }
            str = "Unknown";
            return str;
        }

        /// <summary>
        /// Cuts the identifier after the first dot found at or beyond index 12 and passes that
        /// prefix to LookupMachineType. Example: in "1.3.6.1.4.1.9.1.5" that dot is at index 13, so
        /// "1.3.6.1.4.1.9." is looked up. Returns an empty string when unlicensed, for null or
        /// empty input, when no such dot exists or when the call throws. The failure cases of
        /// LookupMachineType still come back as "Unknown".
        /// </summary>
        public static string LookupVendor(string sysObjectId)
        {
            string str;
            if (mLicensed && sysObjectId != null && sysObjectId.Length > 0)
            {
                int num = sysObjectId.IndexOf('.', 12);
                if (num > -1)
                {
                    try
                    {
                        str = Engine.LookupMachineType(sysObjectId.Substring(0, checked(num + 1)));
                    }
                    catch (Exception exception)
                    {
                        ProjectData.SetProjectError(exception);
                        str = string.Empty;
                        ProjectData.ClearProjectError();
                    }
                    return str;
                }
            }
            str = string.Empty;
            return str;
        }
    }
}
