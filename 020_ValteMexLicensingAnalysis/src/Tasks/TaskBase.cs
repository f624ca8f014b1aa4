/*
 * Base for diagnostic tasks: the log is named after TaskName, and PerformTask calls Run without
 * catching exceptions.
 */
namespace ValteMex.Licensing.Analysis.Tasks
{    
    internal abstract class TaskBase : LogBase
    {
        public abstract string TaskName { get; }

        internal abstract void Run();

        public TaskBase()
        {
            InitLog(TaskName);
        }

        public void PerformTask()
        {
            Run();
        }
    }
}
