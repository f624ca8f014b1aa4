// Stands in for System.Management.ObjectQuery of the framework's System.Management (WMI).
namespace System.Management
{
    /// <summary>
    /// Lacks the framework class's QueryLanguage property.
    /// </summary>
    public class ObjectQuery
    {
        private string queryString;

        public ObjectQuery()
        {
        }

        public ObjectQuery(string query)
        {
            queryString = query;
        }

        public virtual string QueryString
        {
            get { return queryString ?? string.Empty; }
            set { queryString = value; }
        }
    }
}
