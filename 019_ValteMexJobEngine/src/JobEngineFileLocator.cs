/*
 * Finds a file by searching the sibling folders of a base directory before the base directory
 * itself. For the base C:\App\Worker it lists the folders under C:\App\Worker\.., leaves out the
 * one built as that parent plus Worker, and returns the first folder that holds the file. Only if
 * no sibling has it does it return the copy inside Worker, and it returns null when neither
 * exists. All disk access goes through the injected file system service.
 */
using System;
using System.IO;
using System.Linq;
using ValteMex.JobEngine.IO;
using ValteMex.Logging;

namespace ValteMex.JobEngine
{
    public class JobEngineFileLocator : IJobEngineFileLocator
    {
        private static readonly Log Log = new Log();
        private readonly IFileSystemService _fileSystemService;

        public JobEngineFileLocator(IFileSystemService fileSystemService)
        {
            if (fileSystemService == null) throw new ArgumentNullException("fileSystemService");
            _fileSystemService = fileSystemService;
        }

        public string LocateFile(string baseDirectoryPath, string fileName)
        {
            if (baseDirectoryPath == null) throw new ArgumentNullException("baseDirectoryPath");
            if (fileName == null) throw new ArgumentNullException("fileName");

            var workerAssemblyPath = Path.Combine(baseDirectoryPath, "..");
            // Trailing backslashes become empty entries and are dropped, so "C:\App\Worker\" still
            // gives "Worker". Except compares exact strings, so the base folder is left out only
            // when the service returns paths in the same parent-plus-name form.
            var lastFolderName = baseDirectoryPath.Split(new [] { "\\" }, StringSplitOptions.RemoveEmptyEntries).LastOrDefault() ?? string.Empty;
            var directories = _fileSystemService.GetDirectories(workerAssemblyPath).Except(new [] { Path.Combine(workerAssemblyPath, lastFolderName) }).ToArray();

            Log.Debug("Searching for '" + fileName+ "' file in " + string.Join(",", directories));
            // The order in which the service returns the folders decides which sibling wins when
            // several hold the file.
            foreach (var dir in directories)
            {
                var filePath = Path.Combine(dir, fileName);
                if (!_fileSystemService.FileExists(filePath))
                {
                    Log.Debug("There is no file in path '" + filePath + "'");
                    continue;
                }

                Log.Info("Located file in path '" + filePath + "'");
                return filePath;
            }

            var serializationAssemblyPath = Path.Combine(workerAssemblyPath, lastFolderName, fileName);
            if (_fileSystemService.FileExists(serializationAssemblyPath))
            {
                Log.Info("No file outside the base folder found, returning file from base folder " + serializationAssemblyPath);
                return serializationAssemblyPath;
            }

            Log.Info("No file found");
            return null;
        }
    }
}
