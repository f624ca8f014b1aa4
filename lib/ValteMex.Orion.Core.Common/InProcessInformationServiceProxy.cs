using System.Data;
using ValteMex.InformationService.InformationServiceClient;

namespace ValteMex.Orion.Core.Common
{
    /// <summary>
    /// Queries the Information Service that the calling code runs in, through its own endpoint on
    /// this machine, with the service's system account.
    /// </summary>
    public class InProcessInformationServiceProxy
    {
        public static readonly InProcessInformationServiceProxy Default = new InProcessInformationServiceProxy();

        /// <summary>
        /// The rows of the query's result. Every query opens its own connection, so the
        /// connection-reuse and cache flags change nothing here.
        /// </summary>
        public DataTable Query(string query, bool useConnectionCache, bool useResultCache)
        {
            var result = new DataTable();
            using (InformationServiceConnection connection = InformationServiceConnectionProvider.CreateSystemConnectionV3())
            using (var command = new InformationServiceCommand(query, connection))
            using (var adapter = new InformationServiceDataAdapter(command))
            {
                adapter.Fill(result);
            }
            return result;
        }
    }
}
