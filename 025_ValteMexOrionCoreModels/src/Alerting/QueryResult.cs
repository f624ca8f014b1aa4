using System.Collections.Generic;

namespace ValteMex.Orion.Core.Models.Alerting
{
    /// <summary>
    /// A query with the values of its parameters.
    /// </summary>
    public class QueryResult
    {
        public string Query { get; set; }

        public Dictionary<string, object> Parameters { get; set; }
    }
}
