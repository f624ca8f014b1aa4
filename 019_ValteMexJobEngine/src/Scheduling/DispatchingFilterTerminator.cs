/*
 * A dispatching filter that approves every job, ignoring the job info it is given.
 */
namespace ValteMex.JobEngine.Scheduling
{
    class DispatchingFilterTerminator : DispatchingFilterBase
    {
        #region  DispatchingFilterBase implement

        public override bool ShouldDispatch(ScheduledJobInfo jobInfo)
        {
            return true;
        }
        #endregion
    }
}
