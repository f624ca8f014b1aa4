using System.Collections.Generic;
using ValteMex.Orion.Core.Common.Models;

namespace ValteMex.Orion.Core.Common.DALs
{
    /// <summary>
    /// Poller assignments of net objects in the product's database.
    /// </summary>
    public interface IPollersDAL
    {
        IEnumerable<PollerAssignment> GetNetObjectPollers(string netObjectType, int netObjectId, params string[] pollerTypes);

        void Insert(PollerAssignment poller);

        void Delete(string netObjectType, int netObjectId, params string[] pollerTypes);
    }
}
