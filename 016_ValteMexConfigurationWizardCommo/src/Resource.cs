/*
 * A resource placed on a view, identified by resource id and positioned by optional view id,
 * column and position. It carries a name, file, title and subtitle, and a collection of its
 * properties. The constructor fills Properties with an empty list, so a new instance never starts
 * with a null collection.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace ValteMex.ConfigurationWizard.Common
{
    public class Resource
    {
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", Justification = "Entity Framework navigation properties must be marked virtual and initialized in the constructor.")]
        public Resource()
        {
            this.Properties = new List<ResourceProperty>();
        }

        public int ResourceId { get; set; }
        public int? ViewId { get; set; }
        public short? ViewColumn { get; set; }
        public short? Position { get; set; }
        public string ResourceName { get; set; }
        public string ResourceFile { get; set; }
        public string ResourceTitle { get; set; }
        public string ResourceSubTitle { get; set; }
        /// <summary>
        /// Virtual, and set in the constructor, as the suppression attribute above states.
        /// </summary>
        public virtual ICollection<ResourceProperty> Properties { get; set; }
    }
}
