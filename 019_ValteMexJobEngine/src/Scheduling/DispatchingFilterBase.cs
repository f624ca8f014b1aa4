/*
 * Base for a singly linked chain of filters, each of which decides through ShouldDispatch whether
 * a scheduled job may be dispatched.
 */
namespace ValteMex.JobEngine.Scheduling
{
    internal abstract class DispatchingFilterBase
    {
        private DispatchingFilterBase next;

        public abstract bool ShouldDispatch(ScheduledJobInfo jobInfo);

        protected DispatchingFilterBase()
        {
        }

        public DispatchingFilterBase Next
        {
            get { return next; }
            set { next = value; }
        }
    }
}
