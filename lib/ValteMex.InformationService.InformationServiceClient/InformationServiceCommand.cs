/*
 * Holds a query text and the connection it runs on. Execute sends the text over that connection's
 * service channel, asks for XML output and returns the raw answer bytes for the data adapter to
 * parse. Dispose releases nothing.
 */
using System;

namespace ValteMex.InformationService.InformationServiceClient
{
    /// <summary>
    /// A query to run on an information service connection.
    /// </summary>
    public class InformationServiceCommand : IDisposable
    {
        public InformationServiceCommand(string commandText, InformationServiceConnection connection)
        {
            CommandText = commandText;
            Connection = connection;
        }

        public string CommandText { get; private set; }

        public InformationServiceConnection Connection { get; private set; }

        internal byte[] Execute()
        {
            return Connection.Service.Query(CommandText, new QueryOptions(QueryOutputFormat.Xml));
        }

        public void Dispose()
        {
        }
    }
}
