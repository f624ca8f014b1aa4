/*
 * Plain data holder for one view's layout and grouping. It records a column count with up to six
 * optional width slots. It also covers limitation and group data, NOC rotation settings and
 * default-home-page priority. The constructor fills Resources with an empty list, so adding to a
 * new View needs no null check.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace ValteMex.ConfigurationWizard.Common
{    
    public class View
    {
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", Justification = "Entity Framework navigation properties must be marked virtual and initialized in the constructor.")]
        public View()
        {
            this.Resources = new List<Resource>();
        }

        public int ViewId { get; set; }
        public string ViewKey { get; set; }
        public string ViewTitle { get; set; }
        public string ViewType { get; set; }
        /// <summary>
        /// Columns is kept apart from the six width slots. Nothing here checks that the widths set
        /// match the count.
        /// </summary>
        public short? Columns { get; set; }
        public int? Column1Width { get; set; }
        public int? Column2Width { get; set; }
        public int? Column3Width { get; set; }
        public int? Column4Width { get; set; }
        public int? Column5Width { get; set; }
        public int? Column6Width { get; set; }
        public string System { get; set; }
        public string Customizable { get; set; }
        public int? LimitationId { get; set; }
        public int? ViewGroup { get; set; }
        public string ViewIcon { get; set; }
        public int? ViewGroupPosition { get; set; }
        public string ViewGroupName { get; set; }
        public bool NocView { get; set; }
        public int? NocViewRotationInterval { get; set; }
        public bool DefaultHomePage { get; set; }
        public int DefaultHomePagePriority { get; set; }
        /// <summary>
        /// Virtual, and initialized in the constructor, as the suppression attribute above states.
        /// </summary>
        public virtual ICollection<Resource> Resources { get; set; }
    }
}
