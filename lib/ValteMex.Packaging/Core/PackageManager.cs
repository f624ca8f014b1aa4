/*
 * Works out the target set of packages, then compares it with the stored one or stores it.
 * ResolvePackages loads the repository and keeps the highest version per Id, ignoring case. It
 * then walks the required ids depth first, so each package lands after its dependencies.
 * CheckSystemForChange compares that list with the current state file by count and by Id plus
 * Version. UpdateSystem writes the list to that file, replacing what was there. Both methods read
 * the repository anew on each call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValteMex.Logging;
using ValteMex.Packaging.Core.Loaders;

namespace ValteMex.Packaging.Core
{
    /// <summary>
    /// Decides which packages of the repository are installed: the required ones and what they
    /// depend on, in their highest version, leaving out packages of features that are off. The
    /// result is kept in the current state file; the post actions carry it out.
    /// </summary>
    public class PackageManager
    {
        private static readonly Log log = new Log();

        public bool CheckSystemForChange(UpdateSystemContext context)
        {
            List<Package> target = ResolvePackages(context);
            List<Package> current = CurrentState.Load(context.CurrentStateFile);

            // Order is not compared. Target {A 1.0, B 2.0} against current {A 1.0, B 1.0} has
            // equal counts, but B 2.0 has no match, so the result is true.
            bool changed = target.Count != current.Count ||
                target.Any(t => !current.Any(c => string.Equals(c.Id, t.Id, StringComparison.OrdinalIgnoreCase) && c.Version == t.Version));
            log.InfoFormat("Packaging system {0}.", changed ? "needs an update" : "is up to date");
            return changed;
        }

        public void UpdateSystem(UpdateSystemContext context)
        {
            List<Package> target = ResolvePackages(context);
            foreach (Package package in target)
            {
                log.InfoFormat("Package {0} {1} installed from {2}.", package.Id, package.Version, package.File);
            }
            CurrentState.Save(context.CurrentStateFile, target);
        }

        private static List<Package> ResolvePackages(UpdateSystemContext context)
        {
            // With files for A 1.0 and A 2.0 only A 2.0 is available; with equal versions the
            // first in file order wins, since the sort is stable.
            Dictionary<string, Package> available = PackageXmlLoader.LoadRepository(context.RepositoryDirectory, context.Variables)
                .GroupBy(p => p.Id, StringComparer.OrdinalIgnoreCase)
                .ToDictionary(g => g.Key, g => g.OrderByDescending(p => p.Version).First(), StringComparer.OrdinalIgnoreCase);

            var resolved = new List<Package>();
            var visited = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (string id in context.RequiredPackages)
            {
                Resolve(id, context, available, visited, resolved);
            }
            return resolved;
        }

        /// <summary>
        /// Adds the package after the packages it depends on.
        /// </summary>
        private static void Resolve(string id, UpdateSystemContext context, Dictionary<string, Package> available, HashSet<string> visited, List<Package> resolved)
        {
            // Marking before recursing ends dependency cycles: in A→B→A the inner A returns at
            // once, so B is added before A.
            if (!visited.Add(id))
            {
                return;
            }

            // The conflict check covers dependencies as well as the required ids themselves.
            if (context.ConflictedPackages.Contains(id, StringComparer.OrdinalIgnoreCase))
            {
                throw new InvalidOperationException(string.Format("Package '{0}' is required but conflicts with the installation.", id));
            }

            Package package;
            if (!available.TryGetValue(id, out package))
            {
                throw new InvalidOperationException(string.Format("Package '{0}' not found in repository {1}.", id, context.RepositoryDirectory));
            }

            // A skipped package is not added and its dependencies are not followed from it. Its id
            // stays in visited, so a later package that depends on it does not add it either.
            if (package.Feature != null && !context.EnabledFeatures.Any(f => string.Equals(f.Name, package.Feature, StringComparison.OrdinalIgnoreCase)))
            {
                log.InfoFormat("Package {0} skipped because feature {1} is not enabled.", id, package.Feature);
                return;
            }

            foreach (string dependency in package.Dependencies)
            {
                Resolve(dependency, context, available, visited, resolved);
            }
            // Added only after all its dependencies, so for A depending on B and C the list reads
            // B, C, A.
            resolved.Add(package);
        }
    }
}
