using System.Collections.Generic;

namespace ValteMex.Packaging.Core.PostActions.Website
{
    /// <summary>
    /// What an update of the website post actions works from: the website folder (source) and,
    /// when a precompiled website is in use, its folder (destination).
    /// </summary>
    public class UpdateWebsiteContext
    {
        public string SourceDirectory { get; private set; }

        public string DestinationDirectory { get; private set; }

        public string CurrentStateFile { get; private set; }

        public TaskFile CommittedTasks { get; private set; }

        public PreparedTaskManager PreparedTasks { get; private set; }

        public IDictionary<string, string> Variables { get; private set; }

        /// <summary>
        /// After an update with a precompiled website: true when a package had no precompiled
        /// files for it. Null without a precompiled website.
        /// </summary>
        public bool? CompiledWebsiteFailed { get; set; }

        public static UpdateWebsiteContext CreateDefault(string sourceDirectory, string destinationDirectory, string currentStateFile,
            string committedTasksFile, string preparedTasksFile, IDictionary<string, string> variables)
        {
            return new UpdateWebsiteContext
            {
                SourceDirectory = sourceDirectory,
                DestinationDirectory = destinationDirectory,
                CurrentStateFile = currentStateFile,
                CommittedTasks = new TaskFile(committedTasksFile),
                PreparedTasks = PreparedTaskManager.Create(preparedTasksFile),
                Variables = variables
            };
        }
    }
}
