/*
 * Writes one report row with a single SQL batch: a new GUID is inserted, and an existing GUID has
 * its columns updated only when overwrite is set, otherwise the row is left as it was.
 */
using System;
using System.Data.SqlClient;
using ValteMex.Orion.Common;

namespace ValteMex.Orion.Core.Reporting.DAL
{
    /// <summary>
    /// The reports of the product, rows of table Reports.
    /// </summary>
    public static class OrionReportDAL
    {
        /// <summary>
        /// Adds the report; one with the same GUID is replaced only when overwrite is set.
        /// </summary>
        public static void ImportReport(Report report, string definition, bool overwrite)
        {
            using (SqlCommand command = SqlHelper.GetTextCommand(@"IF EXISTS (SELECT 1 FROM Reports WHERE ReportGuid = @ReportGuid)
BEGIN
    IF @Overwrite = 1
        UPDATE Reports SET Title = @Title, Category = @Category, Description = @Description, Definition = @Definition WHERE ReportGuid = @ReportGuid
END
ELSE
    INSERT INTO Reports (ReportGuid, Title, Category, Description, Definition) VALUES (@ReportGuid, @Title, @Category, @Description, @Definition)"))
            {
                command.Parameters.AddWithValue("@ReportGuid", report.ReportGuid);
                // Null title, category and description are sent as DBNull so that the column
                // receives SQL NULL; the definition text is passed as given.
                command.Parameters.AddWithValue("@Title", (object)report.Title ?? DBNull.Value);
                command.Parameters.AddWithValue("@Category", (object)report.Category ?? DBNull.Value);
                command.Parameters.AddWithValue("@Description", (object)report.Description ?? DBNull.Value);
                command.Parameters.AddWithValue("@Definition", definition);
                // The bool is bound as a bit, so @Overwrite = 1 holds exactly when overwrite is
                // set.
                command.Parameters.AddWithValue("@Overwrite", overwrite);
                SqlHelper.ExecuteNonQuery(command);
            }
        }
    }
}
