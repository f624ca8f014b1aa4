// Stands in for System.Management.RelatedObjectQuery of the framework's System.Management (WMI).
namespace System.Management
{
    public class RelatedObjectQuery : ObjectQuery
    {
        /// <summary>
        /// Takes a whole "associators of {...}" query, or the path of the source object.
        /// </summary>
        public RelatedObjectQuery(string queryOrSourceObject)
            : base(queryOrSourceObject.TrimStart().StartsWith("associators", StringComparison.OrdinalIgnoreCase)
                ? queryOrSourceObject
                : "associators of {" + queryOrSourceObject + "}")
        {
        }
    }
}
