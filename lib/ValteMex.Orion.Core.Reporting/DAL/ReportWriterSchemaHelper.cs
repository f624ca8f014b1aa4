using ValteMex.Orion.Common;

namespace ValteMex.Orion.Core.Reporting.DAL
{
    public static class ReportWriterSchemaHelper
    {
        /// <summary>
        /// Brings the report writer's schemas in line with the custom properties of the database.
        /// </summary>
        public static void UpdateReportWriterSchemas()
        {
            SqlHelper.ExecuteStoredProc("swsp_UpdateReportWriterSchemas");
        }
    }
}
