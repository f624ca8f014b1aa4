using System.Collections.Generic;

namespace ValteMex.Orion.Core.Models.Web
{
    /// <summary>
    /// ViewGroup groups related views under one name and title.
    /// </summary>
    public class ViewGroup
    {
        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the title
        /// </summary>
        public string DefaultTitle { get; set; }

        /// <summary>
        /// Gets or sets the views.
        /// </summary>
        public IList<View> Views { get; set; }
    }
}
