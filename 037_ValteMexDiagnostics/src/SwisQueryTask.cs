/*
 * Defines a diagnostics task built from an XML node: Description and OutputFile come from
 * attributes, the query from the node's inner text, and an optional OutputKind selects the output
 * format. Run executes the query over a system connection into a DataTable and logs any
 * partial-data errors. It then writes the table as CSV or XML into a temporary delete-on-close
 * file, rewinds it, and adds it to the zip under the OutputFile name. Failures inside Run are
 * logged, not rethrown.
 */
namespace ValteMex.Diagnostics
{
    using System;
    using System.Text;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Xml;
    using System.Data;
    using System.Diagnostics.CodeAnalysis;

    using ValteMex.InformationService.Contract2;

    using ICSharpCode.SharpZipLib.Zip;

    using ValteMex.Orion.Common;
    using ValteMex.Orion.Core.Common;
    using ValteMex.InformationService.InformationServiceClient;

    using ValteMex.Logging;

    /// <summary>
    /// this class executes an Information Service Query
    /// </summary>
    internal class SwisQueryTask : Task
    {
        #region Constants

        /// <summary>
        /// The 20 KB buffer size is shared by the temporary file stream and the CSV writer.
        /// </summary>
        private const int StreamingBuffer = 20 * 1024;

        #endregion

        #region Static Fields

        private static readonly Log log = new Log(typeof(SwisQueryTask));

        #endregion

        #region Fields

        private readonly string _description;

        #endregion

        #region Constructors and Destructors

        public SwisQueryTask(XmlNode node)
        {
            this._description = GetAttribute(node, "Description", false).Trim();
            this.OutputFile = GetAttribute(node, "OutputFile", false).Trim();
            this.Query = node.InnerText.Trim();

            string output = GetAttribute(node, "OutputKind", true).Trim();
            // When OutputKind is absent or blank, the property keeps the enum default, Csv, the
            // first member with value 0.
            if (!string.IsNullOrWhiteSpace(output))
            {
                try
                {
                    // Enum names are matched by case-insensitive suffix, so "csv" gives Csv and
                    // "XML" gives Xml. If nothing matches, FirstOrDefault yields Csv.
                    this.OutputKind = (from name in typeof(OutputType).GetEnumNames()
                                       where name.EndsWith(output, StringComparison.OrdinalIgnoreCase)
                                       select (OutputType)Enum.Parse(typeof(OutputType), name)).FirstOrDefault();
                }
                catch
                {
                    this.OutputKind = OutputType.Csv;
                }
            }
        }

        #endregion

        #region Public Properties

        public override string Description
        {
            get
            {
                return this._description;
            }
        }

        public OutputType OutputKind { get; private set; }

        public string OutputFile { get; private set; }

        public string Query { get; private set; }

        #endregion

        #region Public Methods

        public override void Run(ZipOutputStream zipStream, IDictionary<string, string> dupWatcher)
        {
            try
            {
                // The table is named after the output file without its extension, and WriteXml
                // uses that name for its row elements.
                using (var data = new DataTable(Path.GetFileNameWithoutExtension(this.OutputFile)))
                {
                    using (var swisConnection = InformationServiceConnectionProvider.CreateSystemConnectionV3())
                    {
                        var swisSettingsContext = new SwisSettingsContext();
                        // Errors are appended during the fill; afterwards they are looked up in
                        // the table's "Errors" extended property.
                        swisSettingsContext.AppendErrors = true;
                        using (swisSettingsContext)
                        {
                            using (var command = new InformationServiceCommand(this.Query, swisConnection))
                            {
                                using (var adapter = new InformationServiceDataAdapter(command))
                                {
                                    adapter.Fill(data);
                                }
                            }
                        }
                    }

                    // The "as" cast yields null when the property is missing or of another type.
                    // Errors only produce warnings, and the data that was returned is still
                    // written.
                    var errors = data.ExtendedProperties["Errors"] as List<ErrorMessage>;
                    if (errors != null && errors.Any())
                    {
                        errors.ForEach(error => log.WarnFormat("'{0}' doesn't contain all data because of {1}: {2}", OutputFile, error.ErrorType, error.Message));
                    }  

                    // A random file name is used with CreateNew; if the file already exists,
                    // opening it throws and the outer catch logs the failure.
                    var tempFile = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

                    // DeleteOnClose removes the temp file when this stream is disposed, which
                    // happens only after its contents have been copied into the zip.
                    using (var fs = new FileStream(tempFile,
                                       FileMode.CreateNew,
                                       FileAccess.ReadWrite,
                                       FileShare.Read,
                                       StreamingBuffer,
                                       FileOptions.DeleteOnClose | FileOptions.SequentialScan))
                    {
                        // Failing to mark the file as temporary is only logged, and the export
                        // continues.
                        try
                        {
                            File.SetAttributes(tempFile, FileAttributes.Temporary);
                        }
                        catch (Exception exc)
                        {
                            log.DebugFormat("Cannot set 'temporary' attribute to file '{0}'. {1}", tempFile, exc);
                        }

                        switch (OutputKind)
                        {
                            case OutputType.Csv:
                                // TempWriter's Dispose flushes but calls base Dispose(false),
                                // which leaves fs open so it can be rewound and read below.
                                using (var writer = new TempWriter(fs))
                                {
                                    DatabaseFunctions.DataTableToCSV(data, writer);
                                }
                                break; 
                            case OutputType.Xml:
                                data.WriteXml(fs);
                                break;
                            default:
                                // Any other enum value throws, and the outer catch logs it.
                                throw new InvalidOperationException("Unknown " + this.OutputKind.ToString());
                        }

                        // Rewinding is required because writing left the position at the end of
                        // the file, so the zip copy must start from byte 0.
                        fs.Position = 0;
                        AddStreamToZip(fs, this.OutputFile, zipStream);                          
                    }
                }
            }
            catch (Exception exc)
            {
                // Logs the description, the query and the exception; Run returns normally, so this
                // task produces no zip entry.
                log.ErrorFormat("Failed to execute Information Service command '{0}' \r\n {1} \r\n {2}", Description, Query, exc);
            }
        }

        #endregion

        #region Other Stuff

        public enum OutputType
        {
            Csv,
            Xml
        }

        /// <summary>
        /// Writes UTF-8 without a byte-order mark, so the CSV starts with its first data byte.
        /// </summary>
        private class TempWriter : StreamWriter
        {
            #region Static Fields

            private static readonly Encoding Utf8NoBom = new UTF8Encoding(false);

            #endregion

            #region Constructors and Destructors

            public TempWriter(Stream stream)
                : base(stream, TempWriter.Utf8NoBom, StreamingBuffer)
            {
            }

            #endregion

            protected override void Dispose(bool disposing)
            {
                // An explicit Flush is needed because Dispose(false) in the base class neither
                // flushes nor closes the stream, so buffered characters would otherwise never
                // reach fs.
                Flush();
                base.Dispose(false);
            }
        }

        #endregion
    }
}
