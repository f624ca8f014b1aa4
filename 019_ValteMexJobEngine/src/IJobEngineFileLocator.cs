/*
 * Declares a lookup that resolves a file name against a base directory.
 */
namespace ValteMex.JobEngine
{
    public interface IJobEngineFileLocator
    {
        string LocateFile(string baseDirectoryPath, string fileName);
    }
}
