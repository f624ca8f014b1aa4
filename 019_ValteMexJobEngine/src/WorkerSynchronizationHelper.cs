/*
 * Builds wait handle names by prefixing an id: "p-" for worker processes and "w-" for worker
 * services, so "42" gives "p-42" or "w-42".
 */
namespace ValteMex.JobEngine
{
    public static class WorkerSynchronizationHelper
    {
        public static string GetWorkerProcessWaitHandleName(string workerProcessId)
        {
            return string.Concat("p-", workerProcessId);
        }

        public static string GetWorkerServiceWaitHandleName(string workerServiceId)
        {
            return string.Concat("w-", workerServiceId);
        }
    }
}
