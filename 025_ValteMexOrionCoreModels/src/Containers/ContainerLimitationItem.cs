/*
 * Plain pair of a limitation id and its where clause text.
 */
namespace ValteMex.Orion.Core.Models.Containers
{
    public class ContainerLimitationItem
    {
        public int LimitationID { get; set; }
        public string WhereClause { get; set; }
    }
}
