// Stands in for SQL Server Compact's DbSeekOptions.
namespace System.Data.SqlServerCe
{
    public enum DbSeekOptions
    {
        FirstEqual = 0
    }
}
