// Stands in for System.Management.ManagementObjectSearcher of the framework's System.Management (WMI).
namespace System.Management
{
    public class ManagementObjectSearcher : IDisposable
    {
        public ManagementObjectSearcher(string queryString)
            : this(null, new ObjectQuery(queryString))
        {
        }

        public ManagementObjectSearcher(ManagementScope scope, ObjectQuery query)
            : this(scope, query, new EnumerationOptions())
        {
        }

        public ManagementObjectSearcher(ManagementScope scope, ObjectQuery query, EnumerationOptions options)
        {
            Scope = scope ?? new ManagementScope(new ManagementPath(ManagementPath.DefaultPath.Path), null);
            Query = query;
            Options = options ?? new EnumerationOptions();
        }

        public ManagementScope Scope { get; set; }

        public ObjectQuery Query { get; set; }

        public EnumerationOptions Options { get; set; }

        public ManagementObjectCollection Get()
        {
            Scope.EnsureConnected();
            // Get leaves Options unused, whereas the framework applies it to the query, such as
            // its timeout.
            return new ManagementObjectCollection(Wql.Run(Scope, Query.QueryString));
        }

        public void Dispose()
        {
        }
    }
}
