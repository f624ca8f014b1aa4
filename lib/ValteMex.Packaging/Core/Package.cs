using System;
using System.Collections.Generic;
using ValteMex.Packaging.Contract;
using ValteMex.Packaging.Core.PostActions.Database;

namespace ValteMex.Packaging.Core
{
    /// <summary>
    /// A package as its file (Package.xml) describes it. The folder of the file may hold a Website
    /// folder (files for the website) and a PrecompiledWebsite folder (the same files compiled).
    /// </summary>
    public class Package
    {
        public string Id { get; set; }

        public Version Version { get; set; }

        public string File { get; set; }

        /// <summary>
        /// The package is installed only while this feature is on; null when it needs none.
        /// </summary>
        public string Feature { get; set; }

        public List<string> Dependencies { get; set; }

        public List<DatabaseTask> DatabaseTasks { get; set; }

        public List<MenuItem> MenuItems { get; set; }

        public string Directory
        {
            get { return System.IO.Path.GetDirectoryName(File); }
        }
    }
}
