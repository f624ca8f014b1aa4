using System.Collections.Generic;
using System.Data;

namespace ValteMex.VIM.Common.Helpers
{
    /// <summary>
    /// Wrapper for SWIS functionalities.
    /// </summary>
    public interface IVimSwisHelper
    {
        /// <summary>
        /// Gets specific properties of entities identified by the given ids.
        /// </summary>
        /// <param name="entityType">Entity type to get the properties of.</param>
        /// <param name="ids">Ids to get the properties of.</param>
        /// <param name="properties">Properties of the entities to get.</param>
        /// <returns>Data table with the properties.</returns>
        DataTable GetProperties(string entityType, IEnumerable<int> ids, params string[] properties);

        /// <summary>
        /// Gets the properties of the entity identified by the given id.
        /// </summary>
        /// <param name="entityType">Entity type to get the properties of.</param>
        /// <param name="id">Id to get the properties of.</param>
        /// <param name="properties">Properties of the entity to get.</param>
        /// <returns>Data table with the properties.</returns>
        DataTable GetProperties(string entityType, int id, params string[] properties);

        /// <summary>
        /// Gets a specific property of the entity identified by the given id.
        /// </summary>
        /// <param name="entityType">Entity type to get the properties of.</param>
        /// <param name="id">Id to get the properties of.</param>
        /// <param name="property">Property of the entity to get.</param>
        /// <returns>Property value.</returns>
        string GetProperty(string entityType, int id, string property);
    }
}
