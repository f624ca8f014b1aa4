using System.Collections.Generic;

namespace ValteMex.Packaging.Core
{
    /// <summary>
    /// The package ids that must be installed and those that must not.
    /// </summary>
    public class PackageRequirements
    {
        public List<string> RequiredPackages { get; set; }

        public List<string> ConflictedPackages { get; set; }
    }
}
