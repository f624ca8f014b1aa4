using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using ValteMex.Logging;
using ValteMex.Orion.Common;
using ValteMex.Orion.Core.Common.i18n;

namespace ValteMex.Orion.Core.Reporting.DAL
{
    public static class OrionReportHelper
    {
        private static readonly Log log = new Log();

        /// <summary>
        /// Moves the report writer's reports (*.OrionReport in the Reports folder of the install
        /// folder) into the product's reports; a report already there is kept. Returns a message
        /// for each report that could not be moved.
        /// </summary>
        public static IEnumerable<string> MigrateLegacyReports()
        {
            var failures = new List<string>();
            string folder = Path.Combine(OrionConfiguration.InstallPath, "Reports");
            if (!Directory.Exists(folder))
            {
                return failures;
            }

            foreach (string file in Directory.GetFiles(folder, "*.OrionReport"))
            {
                try
                {
                    XElement definition = XElement.Parse(TokenSubstitution.Parse(File.ReadAllText(file)));
                    OrionReportDAL.ImportReport(Loader.Deserialize(definition), definition.ToString(), false);
                }
                catch (Exception ex)
                {
                    log.ErrorFormat("Report {0} not migrated. {1}", file, ex);
                    failures.Add(string.Format("{0}: {1}", Path.GetFileName(file), ex.Message));
                }
            }
            return failures;
        }
    }
}
