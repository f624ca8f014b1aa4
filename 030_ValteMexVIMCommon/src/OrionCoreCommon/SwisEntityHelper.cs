/*
 * Reads selected properties of one entity for a set of IDs through connections from the injected
 * creator. The rows come back as a DataTable, and every call opens, uses and disposes its own
 * connection, command and adapter.
 */
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using ValteMex.InformationService.InformationServiceClient;
using ValteMex.Orion.Core.Common.InformationService;

namespace ValteMex.Orion.Core.Common.Swis
{
    public class SwisEntityHelper
    {
        private readonly IInformationServiceProxyCreator _proxyCreator;

        public SwisEntityHelper(IInformationServiceProxyCreator proxyCreator)
        {
            _proxyCreator = proxyCreator;
        }

        /// <summary>
        /// Reads the given properties of the entities whose ID is one of the ids.
        /// </summary>
        public DataTable GetProperties(string entity, IEnumerable<int> ids, params string[] properties)
        {
            // IDs are written in invariant culture: entity "Nodes", ids 1 and 5 and property
            // "Caption" give "SELECT ID, Caption FROM Nodes WHERE ID IN (1, 5)"; an empty ids
            // sequence leaves nothing between the parentheses.
            string query = string.Format(CultureInfo.InvariantCulture, "SELECT ID, {0} FROM {1} WHERE ID IN ({2})",
                string.Join(", ", properties), entity,
                string.Join(", ", ids.Select(id => id.ToString(CultureInfo.InvariantCulture))));

            var result = new DataTable();
            using (InformationServiceConnection connection = _proxyCreator.Create())
            using (var command = new InformationServiceCommand(query, connection))
            using (var adapter = new InformationServiceDataAdapter(command))
            {
                adapter.Fill(result);
            }
            return result;
        }
    }
}
