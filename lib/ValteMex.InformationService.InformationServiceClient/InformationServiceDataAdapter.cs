/*
 * Runs a command and copies its answer into the caller's table. The XML answer is read with its
 * schema into a data set. Any errors the service reports either fail the fill or are attached to
 * the table, depending on the calling thread's SwisSettingsContext. Then the Results columns and
 * rows are merged into the table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using ValteMex.InformationService.Contract2;

namespace ValteMex.InformationService.InformationServiceClient
{
    /// <summary>
    /// Fills a table from the answer of a query. The service answers with a data set in XML holding
    /// the "Results" table and, for a partial result, an "Errors" table.
    /// </summary>
    public class InformationServiceDataAdapter : IDisposable
    {
        private readonly InformationServiceCommand command;

        public InformationServiceDataAdapter(InformationServiceCommand command)
        {
            this.command = command;
        }

        public int Fill(DataTable dataTable)
        {
            var answer = new DataSet();
            using (var stream = new MemoryStream(command.Execute()))
            {
                // ReadSchema uses the schema embedded in the answer, so columns keep their
                // declared types instead of becoming strings.
                answer.ReadXml(stream, XmlReadMode.ReadSchema);
            }

            var errors = answer.Tables.Contains("Errors")
                ? answer.Tables["Errors"].Rows.Cast<DataRow>().Select(r => new ErrorMessage { ErrorType = r["ErrorType"].ToString(), Message = r["Message"].ToString() }).ToList()
                : new List<ErrorMessage>();
            if (errors.Any())
            {
                var context = SwisSettingsContext.Current;
                // Without an open context that asks for AppendErrors, only the first error's
                // message is thrown, and the table is left untouched.
                if (context == null || !context.AppendErrors)
                    throw new InvalidOperationException(errors[0].Message);

                dataTable.ExtendedProperties["Errors"] = errors;
            }

            DataTable results = answer.Tables["Results"];
            // Columns missing from the target are added by name and type. Columns already there
            // keep their own type, and target columns absent from the answer stay empty in the new
            // rows.
            foreach (DataColumn column in results.Columns)
            {
                if (!dataTable.Columns.Contains(column.ColumnName))
                    dataTable.Columns.Add(column.ColumnName, column.DataType);
            }
            foreach (DataRow row in results.Rows)
            {
                DataRow newRow = dataTable.NewRow();
                foreach (DataColumn column in results.Columns)
                    newRow[column.ColumnName] = row[column];
                dataTable.Rows.Add(newRow);
            }

            // Counts only the rows of this answer, not rows the table held before.
            return results.Rows.Count;
        }

        public void Dispose()
        {
        }
    }
}
