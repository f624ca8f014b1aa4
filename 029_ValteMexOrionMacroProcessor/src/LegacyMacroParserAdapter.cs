/*
 * Runs alert message text through a MacroParser only when the text contains "${", and otherwise
 * returns it untouched. The parser is built from the alert's NetObjectData and alert name, or for
 * an empty entity when no net object was given. It uses either the connection passed to the
 * constructor or one opened by DatabaseFunctions.CreateConnection for that single call and
 * disposed afterwards. Any exception during parsing is logged and the original text is returned,
 * so callers get the unparsed message instead of an error.
 */
using System;
using System.Data.SqlClient;
using Microsoft.VisualBasic;
using ValteMex.Logging;
using ValteMex.Orion.Core.Common.Alerting;
using ValteMex.Orion.Core.Models.Interfaces;
using ValteMex.Orion.Common;
using ValteMex.Orion.MacroProcessor;

namespace ValteMex.Orion.MacroProcessor
{
    public class LegacyMacroParserAdapter : ILegacyMacroParser
    {
        private NetObjectData _alertNetObject;
        private string _alertName;
        /// <summary>
        /// Connection supplied by the caller. When it is null, each ParseMacros call opens and
        /// disposes its own connection. The adapter never disposes this one.
        /// </summary>
        private SqlConnection _connection;
        private static readonly Log _log = new Log();

        /// <summary>
        /// Leaves every field null, so parsing uses the empty-entity parser and opens a fresh
        /// connection for each call.
        /// </summary>
        public LegacyMacroParserAdapter() { }
        public LegacyMacroParserAdapter(NetObjectData alertNetObject, string alertName)
        {
            this._alertNetObject = alertNetObject;
            this._alertName = alertName;
            this._connection = null;
        }

        public LegacyMacroParserAdapter(NetObjectData alertNetObject, string alertName, SqlConnection connection)
        {
            this._alertNetObject = alertNetObject;
            this._alertName = alertName;
            this._connection = connection;
        }

        public NetObjectData NetObject
        {
            get { return _alertNetObject; }
        }
        public string ParseMacros(string messageWithMacros)
        {
            string result;
            try
            {
                // Null, empty or macro-free text returns before any database work; for example,
                // "Node down" comes back unchanged.
                if (this.ContainsMacro(messageWithMacros))
                {
                    if (this._connection == null)
                    {
                        // The using block closes this per-call connection once ParseMacros
                        // returns, and also when it throws.
                        using (var dbConnection = DatabaseFunctions.CreateConnection())
                        {
                            return this.CreateMacroParser(dbConnection)
                                .ParseMacros(messageWithMacros, false);
                        }
                    }
                    result = this
                        .CreateMacroParser(this._connection)
                        .ParseMacros(messageWithMacros, false);
                    return result;
                }
                result = messageWithMacros;
                return result;
            }
            catch (Exception exception)
            {
                _log.Error($"Exception parsing message {messageWithMacros} with old macros using legacy macro parser", exception);
                result = messageWithMacros;
                return result;
            }
        }

        /// <summary>
        /// True only for non-empty text that contains the two characters "${": "CPU at ${CPULoad}"
        /// gives true and "$CPULoad" gives false.
        /// </summary>
        private bool ContainsMacro(string messageWithMacros)
        {
            if (!(string.IsNullOrEmpty(messageWithMacros)))
            {
                if (messageWithMacros.Contains("${"))
                {
                    return true;
                }
            }
            return false;
        }

        private MacroParser CreateMacroParser(SqlConnection connection)
        {
            if (connection == null)
            {
                // Reachable only if DatabaseFunctions.CreateConnection yields null; ParseMacros
                // catches the exception and returns the original text.
                throw new ArgumentNullException("connection");
            }

            MacroParser macroParser;
            if (this._alertNetObject == null)
            {
                if (_log.IsDebugEnabled)
                {
                    _log.DebugFormat("Creating legacy macro parser for Empty Entity");
                }
                // With no net object, the parser gets an empty object ID and type, and only its
                // connection is set.
                macroParser = new MacroParser(string.Empty, string.Empty);
                macroParser.MyDBConnection = connection;
            }
            else
            {
                if (_log.IsDebugEnabled)
                {
                    _log.DebugFormat("Creating legacy macro parser for Entity: {0} with type: {1} ...", _alertNetObject.ObjectName, _alertNetObject.ObjectType);
                }
                macroParser = new MacroParser(this._alertNetObject.ActiveObject, this._alertNetObject.ObjectType);
                macroParser.MyDBConnection = connection;
                macroParser.ActiveObjectPrefix = this._alertNetObject.ActiveObjectPrefix;
                macroParser.NetObjectName = this._alertNetObject.ObjectName;
                macroParser.NodeID = this._alertNetObject.NodeID;
                // ActiveObject feeds the constructor, NetObjectID and NetObjectID2 alike.
                macroParser.NetObjectID = this._alertNetObject.ActiveObject;
                macroParser.NetObjectID2 = this._alertNetObject.ActiveObject;
                macroParser.NodeName = this._alertNetObject.NodeName;
                macroParser.ObjectName = this._alertNetObject.ObjectName;
                macroParser.AlertName = this._alertName;
            }
            // Called only after the connection and all entity properties have been assigned.
            macroParser.RefreshDataDictionary();
            return macroParser;
        }
    }
}
