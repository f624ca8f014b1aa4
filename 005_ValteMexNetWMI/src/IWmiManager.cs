using System.Data;

namespace ValteMex.Net.WMI
{
    /// <summary>
    /// Entry point for running management queries, either on a new connection or on one that is
    /// already open.
    /// </summary>
    public interface IWmiManager
    {
        /// <summary>
        /// Performs simple WMI query and return IDataReader with the query results
        /// </summary>
        /// <param name="request">WMI Request</param>
        IDataReader Query(WmiRequest request);

        /// <summary>
        /// Performs simple WMI query on the specified connection and return IDataReader with the query results
        /// </summary>
        /// <param name="request">WMI Request</param>
        /// <param name="connection">Opened WMI connection</param>
        IDataReader Query(WmiRequest request, WmiConnection connection);

        /// <summary>
        /// Opens WMI connection for further work
        /// </summary>
        WmiConnection OpenConnection(WmiRequest request);
    }
}
