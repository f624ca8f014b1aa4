/*
 * Static helpers that write one escaped CSV field and run an Information Service query into a
 * DataTable.
 */
using System.Data;
using System.IO;
using System.Web;

using ValteMex.InformationService.Contract2;
using ValteMex.InformationService.InformationServiceClient;
using ValteMex.Logging;
using ValteMex.Orion.Common;

namespace ValteMex.Diagnostics
{
    internal class DiagnosticsHelper
    {
        internal static void AddCsvEntry(StreamWriter csvFile, string s)
		{
			// Every field, including the last one in a row, is followed by a comma, and no line
			// break is written here.
			csvFile.Write((Utils.EscapeCsvString(s) + ","));
		}

        /* Execute the specified query and return the data in a table. */
        internal static DataTable ExecuteSwisQuery(InformationServiceConnection connection, string query)
        {
            DataTable dataTable = new DataTable();
            using (var cmd = new InformationServiceCommand(query, connection))
            {
                using (var adapter = new InformationServiceDataAdapter(cmd))
                {
                    dataTable = new DataTable();
                    // Fill loads every result row into memory. The command and adapter are
                    // disposed when the using blocks end.
                    adapter.Fill(dataTable);
                }
            }
            return dataTable;
        }
    }
}
