using System;
using System.Collections.Generic;

namespace ValteMex.Orion.Core.Models.Web
{
    /// <summary>
    /// View describes one page of dashboard resources, with its navigation and display options.
    /// </summary>
    public class View
    {
        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the id of parent view.
        /// </summary>
        public int? ParentId { get; set; }

        /// <summary>
        /// Gets or sets the id of limitation.
        /// </summary>
        public int? LimitationId { get; set; }

        /// <summary>
        /// Gets or sets the view name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the user description.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the view type.
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        public string DefaultTitle { get; set; }

        /// <summary>
        /// Gets or sets the flag that indicates whether view should be opened
        /// in a new window.
        /// </summary>
        public bool OpenInNewWindow { get; set; }

        /// <summary>
        /// Gets or sets the flag that indicates whether this is user defined
        /// view.
        /// </summary>
        public bool IsCustom { get; set; }

        /// <summary>
        /// Gets or sets the flag that indicates whether this view marks as
        /// favorites by user.
        /// </summary>
        public bool IsFavorite { get; set; }

        /// <summary>
        /// Gets or sets the the template url.
        /// </summary>
        public string TemplateUrl { get; set; }

        /// <summary>
        /// Gets or sets the url to the resource.
        /// </summary>
        public string Url { get; set; }

        /// <summary>
        /// Gets or sets the text for icon element’s class attribute.
        /// </summary>
        public string Icon { get; set; }

        /// <summary>
        /// Gets or sets the settings.
        /// </summary>
        public IDictionary<string, string> Settings { get; set; }

        /// <summary>
        /// Gets or sets the view sort order.
        /// </summary>
        public int SortOrder { get; set; }

        /// <summary>
        /// FeatureDependencies has no doc comment and may be null; the shown code never sets it.
        /// </summary>
        public string[] FeatureDependencies { get; set; }
    }
}
