using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using ValteMex.VIM.Common.VMWareAPI;

namespace ValteMex.VIM.Pollers.VMware
{
    /// <summary>
    /// In-memory serializable buffer, that can be returned by the poller
    /// </summary>
    public class VMwareJobBuffer
    {
        /// <summary>
        /// Time of creation
        /// </summary>
        public DateTime RetrieveTime { get; set; }
        /// <summary>
        /// Polled objects
        /// </summary>
        public List<VMwareObject> Objects { get; set; }
        /// <summary>
        /// Service (managed) entities
        /// </summary>
        public List<string> ManagedEntities { get; set; }
        /// <summary>
        /// Whether to use entities, or whole inventory
        /// </summary>
        public bool UseManagedEntities { get; set; }
        /// <summary>
        /// Gets all objects of the give class
        /// </summary>
        /// <param name="className"></param>
        /// <returns></returns>
        public IEnumerable<VMwareObject> ObjectsOfClass(string className)
        {
            // Class names compare case-insensitively. Objects must be set, or enumerating the
            // result throws.
            return Objects.Where(obj => 
                obj.ClassName.Equals(className, StringComparison.OrdinalIgnoreCase));
        }
        /// <summary>
        /// Each indent level is two spaces, and objects are dumped two levels deeper than the
        /// buffer tag. A null ManagedEntities prints as "null", but Objects must be set.
        /// </summary>
        public string GetDebugDump(int indent)
        {
            var tabs = String.Empty.PadLeft(indent * 2, ' ');
            var sb = new StringBuilder();
            sb.AppendFormat("{0}<VMwareJobBuffer>\n", tabs);

            sb.AppendFormat("{1}  RetrieveTime: {0}\n", RetrieveTime, tabs);
            sb.AppendFormat("{1}  UseManagedEntities: {0}\n", UseManagedEntities, tabs);
            sb.AppendFormat("{1}  ManagedEntities: {0}\n", ManagedEntities != null ? String.Join(", ", ManagedEntities.ToArray()) : "null", tabs);
            sb.AppendFormat("{0}  <Objects>\n", tabs);
            foreach (var o in Objects)
            {
                sb.Append(o.GetDebugDump(indent + 2));
            }
            sb.AppendFormat("{0}  </Objects>\n", tabs);
            sb.AppendFormat("{0}</VMwareJobBuffer>\n", tabs);
            return sb.ToString();
        }
    }
}
