/*
 * Caches single-row query results and SNMPv3 credentials, and holds net object type definitions
 * read from XML. NetObjectDatasets keys each cached NetObjectDataSet by
 * QueryWithParams.ToString(), which is the SQL text plus parameter names and values, so one query
 * run with different parameter values is cached separately; a load that fails or finds no row is
 * not cached. NetObjectDataSet keeps only the first returned row, as a case-insensitive
 * column-to-value table. NetObjectTypes reads every *.NetObjects file in the Schemas folder when
 * it is constructed, RefreshFromXml can add more definitions from a string, and its lookups accept
 * a type's Name or Table. NetObjectType and AuxiliaryTable each parse one XML element, describing
 * a table, its key fields, its parent types and its joined tables.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using ValteMex.Logging;
using ValteMex.Orion.Common;
using ValteMex.Orion.Core.Models.Credentials;
using ValteMex.Orion.Core.Models.Interfaces;
using ValteMex.Orion.Core.SharedCredentials;
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Text;

namespace ValteMex.Orion.MacroProcessor
{
    internal sealed class NetObjectDatasets
    {
        /// <summary>
        /// Maps each query key to its NetObjectDataSet. The comparer ignores case, so keys that
        /// differ only in letter case share one entry, including keys whose parameter values differ
        /// only in case.
        /// </summary>
        private Hashtable mCol;
        /// <summary>
        /// Credentials cached under "nodeId$$settingName", whether or not a credential was found.
        /// </summary>
        private Hashtable mSnmpV3Creds;
        private CredentialManager credentialManager;
        private static readonly Log log = new Log();

        public NetObjectDatasets()
        {
            mCol = new Hashtable(StringComparer.InvariantCultureIgnoreCase);
            mSnmpV3Creds = new Hashtable(StringComparer.InvariantCultureIgnoreCase);
            credentialManager = new CredentialManager();
        }

        /// <summary>
        /// Returns the cached dataset for this SQL and parameter set, or loads it and caches it
        /// under its Key, which is built the same way as the lookup key. Returns null when the load
        /// fails (null connection, no row, or a logged query error). Nothing is cached in that
        /// case, so the next call queries again.
        /// </summary>
        internal NetObjectDataSet this[string SQLCommand, SqlConnection DB, SqlParameter[] @params = null]
        {
            get
            {
                var QueryInfo = new QueryWithParams(SQLCommand, @params);
                if (mCol.ContainsKey(QueryInfo.ToString()))
                {
                    return (NetObjectDataSet)mCol[QueryInfo.ToString()];
                }
                else
                {
                    NetObjectDataSet newDataSet = new NetObjectDataSet();
                    if (newDataSet.Load(SQLCommand, DB, @params))
                    {
                        mCol.Add(newDataSet.Key, newDataSet);
                        return newDataSet;
                    }
                    else
                    {
                        return null;
                    }
                }
            }
        }

        /// <summary>
        /// Reads the NodeSettings value for the node and setting, parses it as a credential ID and
        /// fetches that SnmpCredentialsV3 from CredentialManager. A missing row, a null or
        /// non-integer value, or an error from CredentialManager leaves a default-constructed
        /// SnmpCredentialsV3. That result is cached as well, so later calls for the same pair
        /// return it without a new query.
        /// </summary>
        internal SnmpCredentialsV3 get_SnmpV3Cred(int nodeId, string settingName, SqlConnection DB)
        {
            // For node 12 and setting S, the key is "12$$S".
            var csCred = Conversions.ToString(nodeId) + "$$" + settingName;
            if (mSnmpV3Creds.ContainsKey(csCred))
            {
                return (SnmpCredentialsV3)mSnmpV3Creds[csCred];
            }
            else
            {
                var @params = new SqlParameter[] { new SqlParameter("@NodeID", nodeId), new SqlParameter("@SettingName", settingName) };
                var QueryInfo = new QueryWithParams("SELECT SettingValue FROM NodeSettings WHERE NodeID=@NodeID AND SettingName=@SettingName", @params);
                var dsNodeSettings = new NetObjectDataSet();
                var CredV3 = new SnmpCredentialsV3();

                // The NodeSettings row shares mCol with the indexer, because both key it by the
                // same QueryWithParams string.
                if (mCol.ContainsKey(QueryInfo.ToString()))
                {
                    dsNodeSettings = (NetObjectDataSet)mCol[QueryInfo.ToString()];
                }
                else if (dsNodeSettings.Load("SELECT SettingValue FROM NodeSettings WHERE NodeID=@NodeID AND SettingName=@SettingName", DB, @params))
                {
                    // Cached only when the load succeeds; otherwise dsNodeSettings stays empty and
                    // GetFieldValue below returns null.
                    mCol.Add(dsNodeSettings.Key, dsNodeSettings);
                }

                try
                {
                    // Hashtable returns null for a missing key, so an unloaded dataset reaches the
                    // default-credential path without an exception.
                    var settingVal = dsNodeSettings.GetFieldValue("SettingValue");
                    if (settingVal != null && !(Information.IsDBNull(settingVal)))
                    {
                        var credId = 0;
                        // A value that does not parse as an integer leaves CredV3 at its default.
                        if (int.TryParse(settingVal.ToString(), out credId))
                            CredV3 = credentialManager.GetCredential<SnmpCredentialsV3>(credId);
                    }
                }
                catch (Exception ex)
                {
                    log.Error("Error occured during getting credentials from CredentialManager.", ex);
                }

                mSnmpV3Creds.Add(csCred, CredV3);
                return CredV3;
            }
        }
    }

    /// <summary>
    /// Holds one query's first result row as column name to value; column lookups ignore case.
    /// </summary>
    internal class NetObjectDataSet
    {
        private QueryWithParams mNetObjectQuery;           // query that created data set
        private readonly Hashtable mDataSetValues;        // dataset values
        private static readonly Log log = new Log();

        public NetObjectDataSet()
        {
            this.mDataSetValues = new Hashtable(StringComparer.InvariantCultureIgnoreCase);
        }

        // returns dataset key
        internal string Key
        {
            // mNetObjectQuery is assigned only in Load, after the non-null connection check, so
            // Key is usable only after such a Load. A query that later fails still leaves it set.
            get { return mNetObjectQuery.ToString(); }
        }

        // loads NetObject DataSet from querying DB
        internal bool Load(string SQL, SqlConnection connection, SqlParameter[] @params = null)
        {
            // A null connection returns false without changing any state.
            if (connection != null)
            {
                this.mNetObjectQuery = new QueryWithParams(SQL, @params);

                using (SqlCommand command = SqlHelper.GetTextCommand(this.mNetObjectQuery.Query))
                {
                    if (@params != null)
                    {
                        // The parameters added here are the same array stored in mNetObjectQuery.
                        command.Parameters.AddRange(this.mNetObjectQuery.QueryParameters);
                    }
                    try
                    {
                        // SingleRow makes the reader return at most the first row, so a single
                        // Read is enough.
                        using (IDataReader thisReader = SqlHelper.ExecuteReader(command, connection, (SqlTransaction)null, CommandBehavior.SingleResult | CommandBehavior.SingleRow))
                        {
                            if (thisReader.Read())
                            {
                                for (int i = 0; i <= checked(thisReader.FieldCount - 1); i = checked(i + 1))
                                {
                                    // If two columns share a name, compared ignoring case, the
                                    // first column's value is kept.
                                    if (!mDataSetValues.ContainsKey(thisReader.GetName(i)))
                                    {
                                        mDataSetValues.Add(thisReader.GetName(i), thisReader.GetValue(i));
                                    }
                                }
                                // Returns true only when a row was read; zero rows or a logged
                                // exception fall through to false.
                                return true;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        log.Error("Error occured during getting datasets in macroparser.", ex);
                    }
                }
            }
            return false;
        }

        // returns value from the stored name/value pairs
        internal object GetFieldValue(string FieldName)
        {
            // Returns null when the field is absent. A database NULL column holds DBNull.Value,
            // which callers must test separately, as get_SnmpV3Cred does.
            return mDataSetValues[FieldName];
        }

        // Checks to see if a field exists in this data set
        internal bool ContainsField(string FieldName)
        {
            return mDataSetValues.ContainsKey(FieldName);
        }
    }

    /// <summary>
    /// Pairs SQL text with its parameters. ToString serves as the cache key for NetObjectDatasets
    /// and NetObjectDataSet.Key.
    /// </summary>
    public class QueryWithParams
    {
        public string Query;
        public SqlParameter[] QueryParameters;

        public QueryWithParams(string sql, SqlParameter[] @params)
        {
            this.Query = sql;
            this.QueryParameters = @params;
        }

        public override string ToString()
        {
            if (QueryParameters == null)
            {
                return Query;
            }
            else
            {
                var sb = new StringBuilder(Query);
                sb.Append(" -- params: ");
                for (int i = 0; i <= checked(QueryParameters.Length - 1); i = checked(i + 1))
                {
                    sb.Append(string.Format(" ('{0}':'{1}') ", QueryParameters[i].ParameterName, QueryParameters[i].Value.ToString()));
                }
                return sb.ToString();
            }
        }
    }

    internal sealed class NetObjectTypes
    {
        // collection of NetObjectTypes
        private Hashtable mDictionary;

        // constructor
        internal NetObjectTypes()
        {
            // prepare synchronized hastable dictionary
            this.mDictionary = Hashtable.Synchronized(new Hashtable(StringComparer.InvariantCultureIgnoreCase));
            // Definitions are loaded from disk as soon as the object is built. Exceptions from
            // reading or parsing the files, or from a duplicate Name, propagate out of the
            // constructor.
            Refresh();
        }

        // returns NetObjectType identified by string key
        internal NetObjectType this[string Key]
        {
            get
            {
                // Unknown keys return null; keys are type Names, compared ignoring case.
                return this.mDictionary.Contains(Key) ? (NetObjectType)this.mDictionary[Key] : null;
            }
        }

        // finds table name corresponding to given alias name from netobject
        internal string LookupTableName(string AliasName)
        {
            // Dictionary keys are type Names, so a direct hit covers Name lookups; the loop then
            // matches the alias against each type's Name or Table, ignoring case. If several types
            // share a Table, which one is returned depends on hashtable order. Unmatched aliases
            // return an empty string here, whereas the sibling lookups return null.
            if (this.mDictionary.ContainsKey(AliasName))
            {
                var NetObj = (NetObjectType)this.mDictionary[AliasName];
                return NetObj.Table;
            }
            else
            {
                foreach (NetObjectType NetObj in this.mDictionary.Values)
                {
                    if (string.Compare(AliasName, NetObj.Name, true, CultureInfo.InvariantCulture) == 0 || string.Compare(AliasName, NetObj.Table, true, CultureInfo.InvariantCulture) == 0)
                    {
                        return NetObj.Table;
                    }
                }
                return string.Empty;
            }
        }

        // finds ID field name
        internal string LookupIDField(string AliasName)
        {
            // Uses the same two-step match as LookupTableName and returns the ID field, or null
            // when nothing matches.
            if (this.mDictionary.ContainsKey(AliasName))
            {
                var NetObj = (NetObjectType)this.mDictionary[AliasName];
                return NetObj.IDField;
            }
            else
            {
                foreach (NetObjectType NetObj in this.mDictionary.Values)
                {
                    if (string.Compare(AliasName, NetObj.Name, true, CultureInfo.InvariantCulture) == 0 || string.Compare(AliasName, NetObj.Table, true, CultureInfo.InvariantCulture) == 0)
                    {
                        return NetObj.IDField;
                    }
                }
                return null;
            }
        }

        // finds Name field name
        internal string LookupNameField(string AliasName)
        {
            // Uses the same two-step match and returns the name field, or null when nothing
            // matches.
            if (this.mDictionary.ContainsKey(AliasName))
            {
                var NetObj = (NetObjectType)this.mDictionary[AliasName];
                return NetObj.NameField;
            }
            else
            {
                foreach (NetObjectType NetObj in this.mDictionary.Values)
                {
                    if (string.Compare(AliasName, NetObj.Name, true, CultureInfo.InvariantCulture) == 0 || string.Compare(AliasName, NetObj.Table, true, CultureInfo.InvariantCulture) == 0)
                    {
                        return NetObj.NameField;
                    }
                }
                return null;
            }
        }

        internal NetObjectType LookupNetObjectType(string AliasName)
        {
            // Uses the same two-step match and returns the whole NetObjectType, or null when
            // nothing matches.
            if (this.mDictionary.ContainsKey(AliasName))
            {
                var NetObj = (NetObjectType)this.mDictionary[AliasName];
                return NetObj;
            }
            else
            {
                foreach (NetObjectType NetObj in this.mDictionary.Values)
                {
                    if (string.Compare(AliasName, NetObj.Name, true, CultureInfo.InvariantCulture) == 0 || string.Compare(AliasName, NetObj.Table, true, CultureInfo.InvariantCulture) == 0)
                    {
                        return NetObj;
                    }
                }
                return null;
            }
        }

        // fills hashtable collection with NetObjectType
        private void Refresh()
        {
            string FileName;
            // VB Dir is called once with the pattern and then without arguments to get each next
            // match. It returns an empty string when no matches remain, which ends the loop.
            for (FileName = FileSystem.Dir(CommonFunctions.AppDotPath() + @"\Schemas\*.NetObjects", Microsoft.VisualBasic.FileAttribute.Normal); FileName != null && FileName.Length > 0; FileName = FileSystem.Dir())
            {
                var XMLDoc = new System.Xml.XmlDocument();
                // With no resolver set, external resources referenced by the XML are not fetched.
                XMLDoc.XmlResolver = null;
                XMLDoc.Load(CommonFunctions.AppDotPath() + @"\Schemas\" + FileName);
                if (XMLDoc.HasChildNodes)
                {
                    // Only NetObject elements directly under a NetObjects root are read.
                    var Nodes = XMLDoc.SelectNodes("/NetObjects/NetObject");
                    foreach (System.Xml.XmlNode Node in Nodes)
                    {
                        var NetObj = new NetObjectType();
                        if (NetObj.Load(Node))
                        {
                            // Types that fail validation are skipped. Hashtable.Add throws if a
                            // Name is already present (ignoring case), so the same Name in two
                            // files stops the load.
                            this.mDictionary.Add(NetObj.Name, NetObj);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Adds valid definitions from an XML string whose Name is not yet present; existing
        /// definitions are kept, not replaced.
        /// </summary>
        internal void RefreshFromXml(string xml)
        {
            var XMLDoc = new System.Xml.XmlDocument();
            XMLDoc.XmlResolver = null;
            XMLDoc.LoadXml(xml);
            if (XMLDoc.HasChildNodes)
            {
                var Nodes = XMLDoc.SelectNodes("/NetObjects/NetObject");
                foreach (System.Xml.XmlNode Node in Nodes)
                {
                    var NetObj = new NetObjectType();
                    if (NetObj.Load(Node) && (!this.mDictionary.ContainsKey(NetObj.Name)))
                    {
                        this.mDictionary.Add(NetObj.Name, NetObj);
                    }
                }
            }
        }
    }

    internal class NetObjectType
    {
        private string mName;
        private string mTable, mIDField, mNameField;
        private string mPrefix;
        /// <summary>
        /// Holds parent type names and AuxiliaryTable objects keyed by table name; both tables
        /// ignore case.
        /// </summary>
        private Hashtable mParentNetObjects, mAuxTables;

        public NetObjectType()
        {
            this.mParentNetObjects = new Hashtable(StringComparer.InvariantCultureIgnoreCase);
            this.mAuxTables = new Hashtable(StringComparer.InvariantCultureIgnoreCase);
        }

        internal string Name
        {
            get { return this.mName; }
        }
        internal string Table
        {
            get { return this.mTable; }
        }
        internal string IDField
        {
            get { return this.mIDField; }
        }
        internal string NameField
        {
            get { return this.mNameField; }
        }
        internal string Prefix
        {
            get { return this.mPrefix; }
        }

        // checks to see if a given NetObjectType is a valid parent
        [System.Runtime.CompilerServices.IndexerName("IsParentNetObject")]
        internal bool this[string NetObjectType]
        {
            get
            {
                // The exact, case-sensitive name "Node" is always a valid parent. Any other name,
                // including "node", is checked against the PARENTNETOBJECTS list, ignoring case.
                if (string.CompareOrdinal(NetObjectType, "Node") == 0)
                {
                    return true;
                }
                return mParentNetObjects.ContainsKey(NetObjectType);
            }
        }

        /// <summary>
        /// Builds one INNER JOIN per auxiliary table, joining on this table's ForeignIdField when
        /// it is set, or otherwise on a column with the same name as the aux IDField. With Table T
        /// and an aux table A whose IDField is ID, the result is "  INNER JOIN A ON T.ID=A.ID ".
        /// With no aux tables, the result is a single space. Join order follows hashtable
        /// enumeration.
        /// </summary>
        internal string GetAuxTableJoinClause
        {
            get
            {
                var sb = new StringBuilder(" ", 200);
                IDictionaryEnumerator enum1 = mAuxTables.GetEnumerator();
                while (enum1.MoveNext())
                {
                    var aux = (AuxiliaryTable)((DictionaryEntry)enum1.Current).Value;
                    sb.Append(" INNER JOIN " + aux.Table + " ON ");
                    sb.Append(mTable + "." + (string.IsNullOrEmpty(aux.ForeignIdField) ? aux.IDField : aux.ForeignIdField) + "=" + aux.Table + "." + aux.IDField + " ");
                }
                return sb.ToString();
            }
        }

        internal bool get_HasAuxTable(string Table)
        {
            return mAuxTables.ContainsKey(Table);
        }

        /// <summary>
        /// Reads the NAME, TABLE, IDFIELD, NAMEFIELD and PREFIX attributes, matched ignoring case
        /// and trimmed, and then the PARENTNETOBJECTS and AUXTABLES children. Unknown attributes
        /// and children are ignored.
        /// </summary>
        internal bool Load(System.Xml.XmlNode Node)
        {
            bool Result = default(bool);
            foreach (System.Xml.XmlAttribute XMLAttrib in Node.Attributes)
            {
                if (string.Compare(XMLAttrib.Name, "NAME", true, CultureInfo.InvariantCulture) == 0)
                {
                    this.mName = Strings.Trim(XMLAttrib.Value);
                }
                else if (string.Compare(XMLAttrib.Name, "TABLE", true, CultureInfo.InvariantCulture) == 0)
                {
                    this.mTable = Strings.Trim(XMLAttrib.Value);
                }
                else if (string.Compare(XMLAttrib.Name, "IDFIELD", true, CultureInfo.InvariantCulture) == 0)
                {
                    this.mIDField = Strings.Trim(XMLAttrib.Value);
                }
                else if (string.Compare(XMLAttrib.Name, "NAMEFIELD", true, CultureInfo.InvariantCulture) == 0)
                {
                    this.mNameField = Strings.Trim(XMLAttrib.Value);
                }
                else if (string.Compare(XMLAttrib.Name, "PREFIX", true, CultureInfo.InvariantCulture) == 0)
                {
                    this.mPrefix = Strings.Trim(XMLAttrib.Value);
                }
            }
            foreach (System.Xml.XmlNode NodeChild in Node.ChildNodes)
            {
                if (string.Compare(NodeChild.Name, "PARENTNETOBJECTS", true, CultureInfo.InvariantCulture) == 0)
                {
                    foreach (System.Xml.XmlNode ParentNode in NodeChild.ChildNodes)
                    {
                        foreach (System.Xml.XmlAttribute XMLAttrib in ParentNode.Attributes)
                        {
                            if (string.Compare(XMLAttrib.Name, "NAME", true, CultureInfo.InvariantCulture) == 0)
                            {
                                // The key is the untrimmed NAME, so the parent check matches the
                                // text exactly as written, apart from case.
                                this.mParentNetObjects.Add(XMLAttrib.Value, Strings.Trim(XMLAttrib.Value));
                            }
                        }
                    }
                }
                else if (string.Compare(NodeChild.Name, "AUXTABLES", true, CultureInfo.InvariantCulture) == 0)
                {
                    foreach (System.Xml.XmlNode AuxNode in NodeChild.ChildNodes)
                    {
                        // Auxiliary tables that fail AuxiliaryTable.Load are skipped.
                        if (string.Compare(AuxNode.Name, "AUXTABLE", true, CultureInfo.InvariantCulture) == 0)
                        {
                            var AuxTable = new AuxiliaryTable();
                            if (AuxTable.Load(AuxNode))
                            {
                                // Keyed by table name; GetAuxTableJoinClause and get_HasAuxTable
                                // both read from this.
                                this.mAuxTables.Add(AuxTable.Table, AuxTable);
                            }
                        }
                    }
                }
            }
            // do final checks for validity
            if ((this.mName != null) & this.mIDField != null && (this.mName.Length > 0) && (this.mIDField.Length > 0))
            {
                // Valid only when NAME and IDFIELD are both non-empty. TABLE, NAMEFIELD and PREFIX
                // are optional and stay null when absent.
                Result = true;
            }
            return Result;
        }
    }

    /// <summary>
    /// Describes one table joined to a net object type's table, read from an AUXTABLE element.
    /// </summary>
    internal sealed class AuxiliaryTable
    {
        private string mTable;
        private string mIDField, mNameField;
        private string mForeignIdField;

        public AuxiliaryTable()
        {
        }

        internal string Table
        {
            get { return mTable; }
        }
        internal string IDField
        {
            get { return mIDField; }
        }
        internal string NameField
        {
            get { return mNameField; }
        }
        internal string ForeignIdField
        {
            get { return mForeignIdField; }
        }

        /// <summary>
        /// Attributes are matched ignoring case and trimmed. The table is valid only when IDFIELD
        /// is non-empty, so TABLE may be null. FOREIGNIDFIELD, when present, is the column on the
        /// owning type's table that the join uses.
        /// </summary>
        internal bool Load(System.Xml.XmlNode Node)
        {
            bool Result = default(bool);
            foreach (System.Xml.XmlAttribute XMLAttrib in Node.Attributes)
            {
                if (string.Compare(XMLAttrib.Name, "TABLE", true, CultureInfo.InvariantCulture) == 0)
                {
                    this.mTable = Strings.Trim(XMLAttrib.Value);
                }
                else if (string.Compare(XMLAttrib.Name, "IDFIELD", true, CultureInfo.InvariantCulture) == 0)
                {
                    this.mIDField = Strings.Trim(XMLAttrib.Value);
                }
                else if (string.Compare(XMLAttrib.Name, "NAMEFIELD", true, CultureInfo.InvariantCulture) == 0)
                {
                    this.mNameField = Strings.Trim(XMLAttrib.Value);
                }
                else if (string.Compare(XMLAttrib.Name, "FOREIGNIDFIELD", true, CultureInfo.InvariantCulture) == 0)
                {
                    this.mForeignIdField = Strings.Trim(XMLAttrib.Value);
                }
            }
            if (this.mIDField != null && (this.mIDField.Length > 0))
            {
                Result = true;
            }
            return Result;
        }
    }
}
