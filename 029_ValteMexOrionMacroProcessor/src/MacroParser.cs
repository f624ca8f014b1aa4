using System;
using System.Data.SqlClient;
using System.Globalization;
using System.Security;
using System.Text;
using ValteMex.Logging;

namespace ValteMex.Orion.MacroProcessor
{
    /// <summary>
    /// Expands legacy "${...}" macros for one net object. Macros naming the alert context (alert,
    /// node and object names and ids, date and time) come from the properties; any other macro is a
    /// field, "Field" of the object's own table or "Type.Field" of a related type, read from the
    /// object's row and formatted as its data dictionary entry says. A macro that cannot be
    /// resolved is left in the text as it was.
    /// </summary>
    internal sealed class MacroParser
    {
        private const string MacroStart = "${";
        private const string MacroEnd = "}";

        private static readonly Log log = new Log();

        private readonly DataDictionary mDataDictionary;
        private readonly NetObjectDatasets mDataSets;
        private NetObjectTypes mNetObjectTypes;

        internal MacroParser(string netObjectID, string netObjectType)
        {
            this.NetObjectID = netObjectID;
            this.NetObjectType = netObjectType;
            this.mDataDictionary = new DataDictionary();
            this.mDataSets = new NetObjectDatasets();
        }

        internal SqlConnection MyDBConnection { get; set; }

        internal string NetObjectType { get; set; }

        internal string ActiveObjectPrefix { get; set; }

        internal string NetObjectName { get; set; }

        internal int NodeID { get; set; }

        internal string NetObjectID { get; set; }

        internal string NetObjectID2 { get; set; }

        internal string NodeName { get; set; }

        internal string ObjectName { get; set; }

        internal string AlertName { get; set; }

        /// <summary>
        /// Loads the field definitions (*.FieldFormats) and the net object types (*.NetObjects) of
        /// the Schemas folder.
        /// </summary>
        internal void RefreshDataDictionary()
        {
            if (!this.mDataDictionary.Refresh(null) && !string.IsNullOrEmpty(this.mDataDictionary.LastError))
            {
                log.WarnFormat("Data dictionary not loaded: {0}", this.mDataDictionary.LastError);
            }
            this.mNetObjectTypes = new NetObjectTypes();
        }

        /// <summary>
        /// With xmlEncode set, each value put into the text is XML-escaped.
        /// </summary>
        internal string ParseMacros(string text, bool xmlEncode)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }

            var result = new StringBuilder(text.Length);
            int position = 0;
            while (position < text.Length)
            {
                int start = text.IndexOf(MacroStart, position, StringComparison.Ordinal);
                int end = start < 0 ? -1 : text.IndexOf(MacroEnd, start + MacroStart.Length, StringComparison.Ordinal);
                if (end < 0)
                {
                    result.Append(text, position, text.Length - position);
                    break;
                }

                result.Append(text, position, start - position);
                string macro = text.Substring(start + MacroStart.Length, end - start - MacroStart.Length);
                string value = this.ResolveMacro(macro.Trim());
                if (value == null)
                {
                    result.Append(text, start, end + MacroEnd.Length - start);
                }
                else
                {
                    result.Append(xmlEncode ? SecurityElement.Escape(value) : value);
                }
                position = end + MacroEnd.Length;
            }
            return result.ToString();
        }

        private string ResolveMacro(string macro)
        {
            DateTime now = DateTime.Now;
            switch (macro.ToUpperInvariant())
            {
                case "ALERTNAME":
                    return this.AlertName ?? string.Empty;
                case "NODENAME":
                    return this.NodeName ?? string.Empty;
                case "NODEID":
                    return this.NodeID.ToString(CultureInfo.InvariantCulture);
                case "NETOBJECTID":
                case "OBJECTID":
                    return this.NetObjectID ?? string.Empty;
                case "NETOBJECTID2":
                    return this.NetObjectID2 ?? string.Empty;
                case "NETOBJECTNAME":
                case "OBJECTNAME":
                    return this.ObjectName ?? this.NetObjectName ?? string.Empty;
                case "NETOBJECTTYPE":
                case "OBJECTTYPE":
                    return this.NetObjectType ?? string.Empty;
                case "NETOBJECT":
                    // e.g. "N:12" for node 12.
                    return this.ActiveObjectPrefix + ":" + this.NetObjectID;
                case "DATE":
                    return now.ToShortDateString();
                case "TIME":
                    return now.ToLongTimeString();
                case "DATETIME":
                    return now.ToString(CultureInfo.CurrentCulture);
                case "VERSION":
                    return CommonFunctions.AppDotVersion();
            }

            try
            {
                return this.ResolveField(macro);
            }
            catch (Exception ex)
            {
                log.Error(string.Format("Unable to resolve macro '{0}'.", macro), ex);
                return null;
            }
        }

        /// <summary>
        /// "Field" is read from the alerted object's row, "Type.Field" from the row of the related
        /// type (the node of the object, or the object itself). Null when the type, the row or the
        /// column is not found.
        /// </summary>
        private string ResolveField(string macro)
        {
            if (this.mNetObjectTypes == null || this.MyDBConnection == null)
            {
                return null;
            }

            int dot = macro.IndexOf('.');
            string typeName = dot < 0 ? this.NetObjectType : macro.Substring(0, dot);
            string fieldName = dot < 0 ? macro : macro.Substring(dot + 1);
            if (string.IsNullOrEmpty(typeName) || fieldName.Length == 0)
            {
                return null;
            }

            NetObjectType type = this.mNetObjectTypes.LookupNetObjectType(typeName);
            if (type == null)
            {
                return null;
            }

            object id;
            if (string.Equals(type.Name, this.NetObjectType, StringComparison.OrdinalIgnoreCase))
            {
                id = this.NetObjectID;
            }
            else if (type[this.NetObjectType ?? string.Empty] || string.Equals(type.Name, "Node", StringComparison.OrdinalIgnoreCase))
            {
                // The alerted object's parent (its node) is the only related row known here.
                id = this.NodeID;
            }
            else
            {
                return null;
            }

            string query = "SELECT * FROM " + type.Table + type.GetAuxTableJoinClause + " WHERE " + type.Table + "." + type.IDField + "=@ID";
            NetObjectDataSet dataSet = this.mDataSets[query, this.MyDBConnection, new[] { new SqlParameter("@ID", id) }];
            if (dataSet == null || !dataSet.ContainsField(fieldName))
            {
                return null;
            }

            DataDictionaryField field = this.mDataDictionary.LookupField(type.Table + "." + fieldName);
            return FormatValue(dataSet.GetFieldValue(fieldName), field);
        }

        /// <summary>
        /// The field's Parser names how the raw value is shown (status names, MAC addresses,
        /// vendor and interface type names, scaled bytes and bits per second); otherwise its Format
        /// and Units are applied.
        /// </summary>
        private static string FormatValue(object value, DataDictionaryField field)
        {
            if (value == null || value is DBNull)
            {
                return string.Empty;
            }

            string text = Convert.ToString(value, CultureInfo.CurrentCulture);
            if (field == null)
            {
                return text;
            }

            switch ((field.Parser ?? string.Empty).ToUpperInvariant())
            {
                case "STATUS":
                    return CommonFunctions.GetStatusDescription(text);
                case "MAC":
                    return MAC_Functions.DottedMAC(text);
                case "MACHINETYPE":
                    return Engine.LookupMachineType(text);
                case "VENDOR":
                    return Engine.LookupVendor(text);
                case "INTERFACETYPE":
                    return new Engine().LookupInterfaceTypeName(Convert.ToInt32(value, CultureInfo.InvariantCulture));
                case "INTERFACETYPEDESCRIPTION":
                    return new Engine().LookupInterfaceTypeDescription(Convert.ToInt32(value, CultureInfo.InvariantCulture));
                case "BYTES":
                    return CommonFunctions.Convert_To_MB(Convert.ToDouble(value, CultureInfo.InvariantCulture), field.Units, true);
                case "BPS":
                    return CommonFunctions.Convert_To_MB(Convert.ToDouble(value, CultureInfo.InvariantCulture), field.Units, false);
            }

            if (!string.IsNullOrEmpty(field.FormatString))
            {
                text = Microsoft.VisualBasic.Strings.Format(value, field.FormatString);
            }
            return string.IsNullOrEmpty(field.Units) ? text : text + " " + field.Units;
        }
    }
}
