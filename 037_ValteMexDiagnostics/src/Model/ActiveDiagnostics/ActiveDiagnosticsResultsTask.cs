/*
 * Exports the results of the last active diagnostics run to a file through the contract proxy,
 * then copies that file and its HTML companion into the zip under an ADResults folder. The
 * constructor files the task under one category and sets it to execute, to be final and to be
 * hidden.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ValteMex.Diagnostics.Strings;
using ValteMex.Logging;
using ValteMex.Orion.ActiveDiagnostics.Contract;
using ICSharpCode.SharpZipLib.Zip;

namespace ValteMex.Diagnostics.Model.ActiveDiagnostics
{
    class ActiveDiagnosticsResultsTask : UniqueFileTask
    {
        private static readonly Log Log = new Log(typeof(ActiveDiagnosticsResultsTask));
        private readonly ActiveDiagnosticsContract _proxy;

        public override string Description => Resources.DIAGNCFGDATA_SO0_19;

        public ActiveDiagnosticsResultsTask(ActiveDiagnosticsContract proxy)
        {
            _proxy = proxy;

            Categories.Add(Resources.DIAGNCFGDATA_SO0_17);
            ShouldExecute = true;
            IsFinal = true;
            IsHidden = true;
        }


        public override void Run(ZipOutputStream zipStream, IDictionary<string, string> dupWatcher)
        {
            Log.DebugFormat("Active diagnostics results tasks '{0}' started.", Description);

            string filePath = null;

            // If the export throws, the error is only logged; filePath stays null and nothing is
            // added to the archive.
            try
            {
                filePath = _proxy.ExportResultsToFile();
            }
            catch (Exception ex)
            {
                Log.Error("Failed to serialize last active diagnostics run.", ex);
            }

            if (!string.IsNullOrEmpty(filePath))
            {
                // Only the file name is kept, so the entry becomes, for example,
                // ADResults\run.json, which is the shape DiagnosticsFileParser's pattern looks
                // for.
                var archivedName = @"ADResults\" + Path.GetFileName(filePath);
                AddFileToZip(filePath, archivedName, zipStream, dupWatcher);

                // Replace acts on every ".json" in the full path, directories included; for
                // example C:\r\run.json becomes C:\r\run.html. A path without ".json" comes back
                // unchanged, so the HTML step is skipped.
                var htmlFilePath = filePath.Replace(".json", ".html");
                if (htmlFilePath != filePath)
                {
                    AddFileToZip(htmlFilePath, archivedName.Replace(".json", ".html"), zipStream, dupWatcher);
                }
            }

            Log.DebugFormat("Active diagnostics results tasks '{0}' Finished.", Description);
        }
    }
}
