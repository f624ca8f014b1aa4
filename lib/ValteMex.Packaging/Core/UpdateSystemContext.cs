/*
 * Holds the inputs of an update of installed packages: the current state file, required and
 * conflicting package ids, variables, the repository directory and the enabled features, all
 * filled once by CreateDefault.
 */
using System.Collections.Generic;
using System.Linq;
using ValteMex.Packaging.Contract;

namespace ValteMex.Packaging.Core
{
    /// <summary>
    /// What an update of the installed packages works from.
    /// </summary>
    public class UpdateSystemContext
    {
        public string CurrentStateFile { get; private set; }

        public IList<string> RequiredPackages { get; private set; }

        public IList<string> ConflictedPackages { get; private set; }

        public IDictionary<string, string> Variables { get; private set; }

        public string RepositoryDirectory { get; private set; }

        public IList<FeatureName> EnabledFeatures { get; private set; }

        public static UpdateSystemContext CreateDefault(string currentStateFile, IEnumerable<string> requiredPackages,
            IEnumerable<string> conflictedPackages, IDictionary<string, string> variables, string repositoryDirectory,
            IEnumerable<FeatureName> enabledFeatures)
        {
            // The three sequences are copied into new lists with ToList, so later changes to the
            // caller's sequences do not reach the context, and a null sequence throws
            // ArgumentNullException; the variables dictionary is kept as the same object.
            return new UpdateSystemContext
            {
                CurrentStateFile = currentStateFile,
                RequiredPackages = requiredPackages.ToList(),
                ConflictedPackages = conflictedPackages.ToList(),
                Variables = variables,
                RepositoryDirectory = repositoryDirectory,
                EnabledFeatures = enabledFeatures.ToList()
            };
        }
    }
}
