using System.Xml;

namespace ValteMex.Diagnostics
{
    /// <summary>
    /// Stores the columns of every table and view of the product database as a CSV named
    /// OutputFile.
    /// </summary>
    class DatabaseSchemaTask : DatabaseQueryTask
    {
        private const string SchemaQuery =
            "SELECT TABLE_SCHEMA, TABLE_NAME, COLUMN_NAME, ORDINAL_POSITION, DATA_TYPE, CHARACTER_MAXIMUM_LENGTH, IS_NULLABLE, COLUMN_DEFAULT " +
            "FROM INFORMATION_SCHEMA.COLUMNS ORDER BY TABLE_SCHEMA, TABLE_NAME, ORDINAL_POSITION";

        public DatabaseSchemaTask(XmlNode node)
            : base(node)
        {
            Query = SchemaQuery;
        }
    }
}
