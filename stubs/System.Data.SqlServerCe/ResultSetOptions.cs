// Stands in for SQL Server Compact's ResultSetOptions.
namespace System.Data.SqlServerCe
{
    [Flags]
    public enum ResultSetOptions
    {
        None = 0,
        Updatable = 1,
        Scrollable = 2
    }
}
