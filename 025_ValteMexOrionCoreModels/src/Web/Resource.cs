using System;
using System.Collections.Generic;

namespace ValteMex.Orion.Core.Models.Web
{
    /// <summary>
    /// Resource describes one dashboard widget: its placement, commands, settings and rendered
    /// content.
    /// </summary>
    public class Resource
    {
        public Resource()
        {
            // Every new resource starts with a non-null default help link, which callers may
            // overwrite.
            HelpUrl = "http://www.valtemex.com";
        }
        /// <summary>
        /// Gets or sets the ID which identifies resource
        /// </summary>
        /// <value>The ID which identifies resource.</value>
        public Int32 Id { get; set; }

        /// <summary>
        /// Gets or sets the name of the resource
        /// </summary>
        /// <value>The name.</value>
        public String Name { get; set; }

        /// <summary>
        /// Gets or sets the module name
        /// </summary>
        /// <value>The module name.</value>
        public String Module { get; set; }

        /// <summary>
        /// Gets or sets the resource title.
        /// </summary>
        /// <value>The title.</value>
        public String Title { get; set; }

        /// <summary>
        /// Gets or sets the help URL.
        /// </summary>
        /// <value>The help URL.</value>
        public String HelpUrl { get; set; }

        /// <summary>
        /// Gets or sets the resource layout on page.
        /// </summary>
        /// <value>The layout.</value>
        public ResourceLayout Layout { get; set; }

        /// <summary>
        /// Gets or sets the list of commands.
        /// </summary>
        /// <value>The commands.</value>
        public IList<ResourceCommand> Commands { get; set; }

        /// <summary>
        /// Gets or sets a value to determine if resource can be configured.
        /// </summary>
        /// <value><c>true</c> if this instance is configurable; otherwise, <c>false</c>.</value>
        public Boolean IsConfigurable { get; set; }

        /// <summary>
        /// Gets or sets the resource settings.
        /// </summary>
        /// <value>The settings.</value>
        public IDictionary<String, String> Settings { get; set; }

        /// <summary>
        /// Gets or sets the user settings for resource.
        /// </summary>
        /// <value>The user settings.</value>
        public IDictionary<String, String> UserSettings { get; set; } 

        /// <summary>
        /// Gets or sets the resource template.
        /// </summary>
        /// <value>The template.</value>
        public String TemplateUrl { get; set; }

        /// <summary>
        /// Flag indicating that resource can be removed.
        /// </summary>
        public Boolean CanRemove { get; set; }

        /// <summary>
        /// Gets or sets the resource version.
        /// </summary>
        /// <value>The version.</value>
        public DateTime Version { get; set; }

        /// <summary>
        /// Gets or sets the resource content.
        /// </summary>
        /// <value>The content.</value>
        public ResourceContent Content { get; set; }

        /// <summary>
        /// Gets or sets the CSS class which will be added to resource markup.
        /// </summary>
        /// <value>The CSS class.</value>
        public String CssClass { get; set; }
    }
}
