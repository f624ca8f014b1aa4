/*
 * Syncs website files with the installed packages in the same resumable way as the menu items. A
 * committed file lists, per package, the version and the relative paths last copied, and a
 * prepared file holds the remaining plan. Only packages with a Website folder take part.
 * UpdateWebsite builds the plan when none is left. For each task it copies or deletes files in the
 * source folder and, when set, the destination folder. Both files are saved after every task.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ValteMex.Logging;

namespace ValteMex.Packaging.Core.PostActions.Website
{
    /// <summary>
    /// Brings the website in line with the installed packages: copies the Website folder of new
    /// package versions into the website (and their PrecompiledWebsite folder into the precompiled
    /// website), and removes the files of removed packages and those a package no longer has.
    /// </summary>
    public class WebsiteManager
    {
        private const string WebsiteFolder = "Website";
        private const string PrecompiledWebsiteFolder = "PrecompiledWebsite";

        private static readonly Log log = new Log();

        public void UpdateWebsite(UpdateWebsiteContext context)
        {
            List<WebsiteTask> committed = context.CommittedTasks.Load<WebsiteTask>();
            List<WebsiteTask> tasks = context.PreparedTasks.Load<WebsiteTask>();
            if (tasks.Count == 0)
            {
                List<WebsiteTask> installed = CurrentState.LoadPackages(context.CurrentStateFile, context.Variables)
                    .Where(p => Directory.Exists(Path.Combine(p.Directory, WebsiteFolder)))
                    .Select(p => new WebsiteTask { PackageId = p.Id, Version = p.Version.ToString(), PackageDirectory = p.Directory, Files = new List<string>() })
                    .ToList();

                // Copies run only when the committed version string differs; committed {A 1.0, B
                // 1.0} and installed {B 2.0, C 1.0} give remove A, copy B, copy C.
                tasks = committed
                    .Where(c => !installed.Any(t => SamePackage(t, c)))
                    .Select(c => new WebsiteTask { PackageId = c.PackageId, Version = c.Version, Files = c.Files, Uninstall = true })
                    .Concat(installed.Where(t => !committed.Any(c => SamePackage(c, t) && c.Version == t.Version)))
                    .ToList();
                context.PreparedTasks.Save(tasks);
            }

            // Reset on each call to null without a destination folder, otherwise false. A resumed
            // run judges only the tasks still left.
            context.CompiledWebsiteFailed = context.DestinationDirectory == null ? (bool?)null : false;
            foreach (WebsiteTask task in tasks.ToList())
            {
                WebsiteTask previous = committed.FirstOrDefault(c => SamePackage(c, task));
                if (task.Uninstall)
                {
                    log.InfoFormat("Removing website files of package {0}.", task.PackageId);
                    DeleteFiles(context, task.Files);
                }
                else
                {
                    log.InfoFormat("Copying website files of package {0} {1}.", task.PackageId, task.Version);
                    task.Files = CopyFiles(Path.Combine(task.PackageDirectory, WebsiteFolder), context.SourceDirectory);
                    if (context.DestinationDirectory != null)
                    {
                        string precompiled = Path.Combine(task.PackageDirectory, PrecompiledWebsiteFolder);
                        if (Directory.Exists(precompiled))
                        {
                            // The precompiled files are not listed; removals apply the Website
                            // paths to both folders.
                            CopyFiles(precompiled, context.DestinationDirectory);
                        }
                        else
                        {
                            log.WarnFormat("Package {0} has no precompiled website.", task.PackageId);
                            context.CompiledWebsiteFailed = true;
                        }
                    }

                    if (previous != null)
                    {
                        // Paths are compared ignoring case; a file the old version had and the new
                        // one lacks is deleted from both folders.
                        DeleteFiles(context, previous.Files.Except(task.Files, StringComparer.OrdinalIgnoreCase));
                    }
                    // The task is stored with the Files that CopyFiles just filled in, and these
                    // are what later removals read.
                    committed.Add(task);
                }

                // Runs for both kinds of task: an uninstall drops the committed entry, and a copy
                // drops the old entry now replaced.
                committed.Remove(previous);
                context.CommittedTasks.Save(committed);
                tasks.Remove(task);
                context.PreparedTasks.Save(tasks);
            }
        }

        private static List<string> CopyFiles(string sourceDirectory, string targetDirectory)
        {
            var files = new List<string>();
            foreach (string file in Directory.GetFiles(sourceDirectory, "*", SearchOption.AllDirectories))
            {
                // Source C:\p\Website and file C:\p\Website\js\a.js give js\a.js; TrimStart drops
                // the separator left after the prefix.
                string relative = file.Substring(sourceDirectory.Length).TrimStart(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
                string target = Path.Combine(targetDirectory, relative);
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                // Overwrites an existing file, including one another package copied to the same
                // path.
                File.Copy(file, target, true);
                files.Add(relative);
            }
            return files;
        }

        private static void DeleteFiles(UpdateWebsiteContext context, IEnumerable<string> files)
        {
            foreach (string relative in files)
            {
                foreach (string directory in new[] { context.SourceDirectory, context.DestinationDirectory }.Where(d => d != null))
                {
                    string file = Path.Combine(directory, relative);
                    // Missing files are skipped, so repeating a removal after a resume does not
                    // throw; emptied folders stay in place.
                    if (File.Exists(file))
                    {
                        File.Delete(file);
                    }
                }
            }
        }

        private static bool SamePackage(WebsiteTask first, WebsiteTask second)
        {
            // Compares package ids ignoring case, the same way PackageManager matches them.
            return string.Equals(first.PackageId, second.PackageId, StringComparison.OrdinalIgnoreCase);
        }
    }
}
