using System.Linq;
using ValteMex.JobEngine.Scheduling;
using ValteMex.Logging;

namespace ValteMex.NTM.JobSchedulingService
{
    public class ScheduledJobHelper
    {
        private static readonly Log log = new Log();

        /// <summary>
        /// Removes every scheduled job from the job engine's store, so jobs whose credentials can
        /// no longer be decrypted are not run again on the next start.
        /// </summary>
        public void RemoveScheduledJobs()
        {
            var scheduledJobDal = IoC.Container.Resolve<IScheduledJobDAL>();
            int removed = scheduledJobDal.RemoveScheduledJobs(scheduledJobDal.EnumerateScheduledJobs().Select(n => n.Id).ToArray());
            log.InfoFormat("{0} scheduled jobs removed", removed);
        }
    }
}
