/*
 * Holds one limitation row as plain properties with no serialization attributes: its ids, owning
 * entity, definition, where-clause and table name.
 */
namespace ValteMex.Orion.Core.Models.Limitations
{
	public class ExpandedLimitation
	{
		public int ExpandedLimitationID { get; set; }
		public int LimitationID { get; set; }
		public int LimitationTypeID { get; set; }
		public int OwnerEntityID { get; set; }
        public string OwnerEntityType { get; set; }
		public string Definition { get; set; }
		public string WhereClause { get; set; }
		public string TableName { get; set; }
	}
}
