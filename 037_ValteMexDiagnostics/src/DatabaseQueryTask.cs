using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;
using ICSharpCode.SharpZipLib.Zip;
using ValteMex.Logging;
using ValteMex.Orion.Common;

namespace ValteMex.Diagnostics
{
    /// <summary>
    /// Runs the element's text as a query on the product database and stores the result as a CSV
    /// named OutputFile. Timeout is in seconds; when it is missing or not an integer the
    /// DatabaseTimeoutSeconds app setting is tried, then 30; 0 means no limit.
    /// </summary>
    class DatabaseQueryTask : Task
    {
        private static readonly Log log = new Log();

        private readonly string description;
        private readonly int timeoutSeconds;

        public DatabaseQueryTask(XmlNode node)
        {
            description = GetAttribute(node, "Description", false);
            OutputFile = GetAttribute(node, "OutputFile", false);
            Query = node.InnerText.Trim();

            if (!int.TryParse(GetAttribute(node, "Timeout", true), NumberStyles.Integer, CultureInfo.InvariantCulture, out timeoutSeconds)
                && !int.TryParse(ConfigurationManager.AppSettings["DatabaseTimeoutSeconds"], NumberStyles.Integer, CultureInfo.InvariantCulture, out timeoutSeconds))
            {
                timeoutSeconds = 30;
            }
        }

        public override string Description
        {
            get { return description; }
        }

        public string OutputFile { get; private set; }

        public string Query { get; protected set; }

        public override void Run(ZipOutputStream zipStream, IDictionary<string, string> dupWatcher)
        {
            DataTable data;
            try
            {
                data = ExecuteQuery();
            }
            catch (Exception ex)
            {
                log.Error(string.Format("Failed to execute database query ({0}). {1} (line {2})", description, DiagnosticsFileInfo == null ? null : DiagnosticsFileInfo.FullName, LineNumber), ex);
                return;
            }

            using (data)
            {
                Store(data, zipStream);
            }
        }

        protected DataTable ExecuteQuery()
        {
            using (SqlCommand command = SqlHelper.GetTextCommand(Query))
            {
                command.CommandTimeout = timeoutSeconds;
                return SqlHelper.ExecuteDataTable(command);
            }
        }

        protected virtual void Store(DataTable data, ZipOutputStream zipStream)
        {
            using (var csv = new MemoryStream())
            {
                using (var writer = new StreamWriter(csv, new UTF8Encoding(false), 1024, true))
                {
                    DatabaseFunctions.DataTableToCSV(data, writer);
                }

                csv.Position = 0;
                AddStreamToZip(csv, OutputFile, zipStream);
            }
        }
    }
}
