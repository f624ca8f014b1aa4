using System.Collections.Generic;

namespace ValteMex.Packaging.Core.PostActions.Website
{
    /// <summary>
    /// The website files of one package version; Files are relative to the website folder.
    /// </summary>
    public class WebsiteTask
    {
        public string PackageId { get; set; }

        public string Version { get; set; }

        public string PackageDirectory { get; set; }

        public List<string> Files { get; set; }

        /// <summary>
        /// Set on a planned task that removes the files.
        /// </summary>
        public bool Uninstall { get; set; }
    }
}
