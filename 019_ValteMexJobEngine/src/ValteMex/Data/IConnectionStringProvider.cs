namespace ValteMex.Data
{
    /// <summary>
    /// Supplies the connection string of an application database; named by type in the
    /// configuration.
    /// </summary>
    public interface IConnectionStringProvider
    {
        string ConnectionString { get; }
    }
}
