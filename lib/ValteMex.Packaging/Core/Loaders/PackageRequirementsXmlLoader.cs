/*
 * Joins the Required and Conflicted package ids of several XML roots files into one
 * PackageRequirements. LoadFromFiles loads each file in turn and appends the Id attributes of
 * matching root children to the two lists. It then removes duplicates ignoring case.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using ValteMex.Logging;

namespace ValteMex.Packaging.Core.Loaders
{
    /// <summary>
    /// Reads roots files: &lt;Roots&gt; with Required and Conflicted elements, each naming a package
    /// by its Id. The requirements of all files are joined.
    /// </summary>
    public class PackageRequirementsXmlLoader
    {
        private static readonly Log log = new Log();

        public PackageRequirements LoadFromFiles(Func<IEnumerable<string>> files)
        {
            var requirements = new PackageRequirements { RequiredPackages = new List<string>(), ConflictedPackages = new List<string>() };
            // The delegate is called once here, so the set of files is fixed when the loop starts.
            foreach (string file in files())
            {
                log.InfoFormat("Loading package requirements from {0}.", file);
                XElement root = XDocument.Load(file).Root;
                // An element without an Id attribute adds null to the list.
                requirements.RequiredPackages.AddRange(root.Elements("Required").Select(e => (string)e.Attribute("Id")));
                requirements.ConflictedPackages.AddRange(root.Elements("Conflicted").Select(e => (string)e.Attribute("Id")));
            }

            // Distinct keeps the first occurrence, so "Core" followed by "core" leaves only
            // "Core".
            requirements.RequiredPackages = requirements.RequiredPackages.Distinct(StringComparer.OrdinalIgnoreCase).ToList();
            requirements.ConflictedPackages = requirements.ConflictedPackages.Distinct(StringComparer.OrdinalIgnoreCase).ToList();
            return requirements;
        }
    }
}
