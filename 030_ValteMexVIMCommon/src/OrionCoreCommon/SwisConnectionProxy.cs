/*
 * Wraps one information-service connection so callers can run query text and get the rows back as
 * a DataTable. Each Query call builds and disposes its own command and adapter, while disposing
 * the proxy disposes the wrapped connection.
 */
using System;
using System.Data;
using ValteMex.InformationService.InformationServiceClient;

namespace ValteMex.Orion.Core.Common.Swis
{
    public class SwisConnectionProxy : IDisposable
    {
        private readonly InformationServiceConnection _connection;

        public SwisConnectionProxy(InformationServiceConnection connection)
        {
            _connection = connection;
        }

        public DataTable Query(string query)
        {
            var result = new DataTable();
            using (var command = new InformationServiceCommand(query, _connection))
            using (var adapter = new InformationServiceDataAdapter(command))
            {
                adapter.Fill(result);
            }
            return result;
        }

        public void Dispose()
        {
            _connection.Dispose();
        }
    }
}
