/*
 * Data contract for one query in a UI request: an entity, a category and optional membership and
 * property queries. QueryMode derives a mode from the flags. ForceNoMatches wins, an item with no
 * property queries gives ForceAll, and otherwise it gives Query. AddPropertyQuery appends a
 * property query and also clears ForceNoMatches.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace ValteMex.Orion.Core.Models.AppStack
{
    [DataContract(Name = "UiQueryItem", Namespace = "http://schemas.valtemex.com/2014/Orion/Appstack", IsReference = false)]
    public class UiQueryItem
    {
        [DataMember(Name = "Entity", IsRequired = true, Order = 1)]
        public string Entity { get; set; }

        /// <summary>
        /// Sent on the wire under the element name Category.
        /// </summary>
        [DataMember(Name = "Category", IsRequired = true, Order = 2)]
        public string CategoryId { get; set; }

        [DataMember(Name = "MembershipJoins", IsRequired = false, EmitDefaultValue = false, Order = 3)]
        public string MembershipJoins { get; set; }

        [DataMember(Name = "MembershipQuery", IsRequired = false, EmitDefaultValue = false, Order = 4)]
        public string MembershipQuery { get; set; }

        [DataMember(Name = "ForceNoMatches", IsRequired = false, EmitDefaultValue = true, Order = 5)]
        public bool ForceNoMatches { get; set; }

        [DataMember(Name = "PropertyQueries", IsRequired = false, EmitDefaultValue = false, Order = 6)]
        public List<UiQueryFilterItem> PropertyQueries { get; set; }

        /// <summary>
        /// Has no DataMember attribute, so the serializer skips it and it is null after
        /// deserialization.
        /// </summary>
        public IEnumerable<string> EntityRequirements { get; set; }

        public UiQueryItemMode QueryMode
        {
            // Example: with ForceNoMatches false and PropertyQueries null or empty the mode is
            // ForceAll, and after one AddPropertyQuery call it is Query.
            get
            {
                if (ForceNoMatches) return UiQueryItemMode.ForceNone;
                if (!AnyPropertyQueries()) return UiQueryItemMode.ForceAll;
                return UiQueryItemMode.Query;
            }
        }
        
        public void AddPropertyQuery (string correlationId, string join, string query)
        {
            // Blank queries are rejected before the list is touched, so a failed call leaves the
            // item unchanged.
            if (string.IsNullOrWhiteSpace(query))
                throw new System.ArgumentException ("query must not be null or empty", "query");
            if (PropertyQueries == null)
                PropertyQueries = new List<UiQueryFilterItem> ();
            PropertyQueries.Add (new UiQueryFilterItem
                {
                    CorrelationId = correlationId ?? CategoryId,
                    Join = join,
                    Query = query,
                });
            // Clearing the flag moves QueryMode from ForceNone to Query once a query has been
            // added.
            ForceNoMatches = false;
        }

        public bool AnyPropertyQueries ()
        {
            // ForceNoMatches makes this false even when the list holds entries.
            return !ForceNoMatches && PropertyQueries != null && PropertyQueries.Any ();
        }
    }
}
