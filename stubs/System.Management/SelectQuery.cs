// Stands in for System.Management.SelectQuery of the framework's System.Management (WMI).
namespace System.Management
{
    public class SelectQuery : ObjectQuery
    {
        private readonly string[] selectedProperties;

        /// <summary>
        /// The property list is fixed here, whereas the framework's SelectedProperties can be
        /// changed.
        /// </summary>
        public SelectQuery(string className, string condition, string[] selectedProperties)
        {
            ClassName = className;
            Condition = condition;
            this.selectedProperties = selectedProperties ?? new string[0];
        }

        public string ClassName { get; set; }

        public string Condition { get; set; }

        public override string QueryString
        {
            get
            {
                string properties = selectedProperties.Length == 0 ? "*" : string.Join(",", selectedProperties);
                string query = "select " + properties + " from " + ClassName;
                return string.IsNullOrEmpty(Condition) ? query : query + " where " + Condition;
            }
        }
    }
}
