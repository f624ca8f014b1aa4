using System;

namespace ValteMex.Common.Utility
{
    public class ScheduledTaskInExactTime : ScheduledTask
    {
        //this is passed by use
        private DateTime exactRunTime;
        [Obsolete("Use other prublic Ctor instread", true)]
        public ScheduledTaskInExactTime()
   	        : base() //do nothing
        {
            // Leaving the default lastRunTime of MinValue would make the task due at once, which
            // is why it is set to now.
            this.lastRunTime = DateTime.Now; //set lastRunTime to prevent calling the callback function at start of the JobScheduledThread (in task list)
        }

        public ScheduledTaskInExactTime(string name, System.Threading.TimerCallback function, object state,
            DateTime exactRunTime)
            : this(name, function, state, exactRunTime, false)
        {
        }

        public ScheduledTaskInExactTime(string name, System.Threading.TimerCallback function, object state,
            DateTime exactRunTime, bool runImmediately)
            : base(name, function, state, TimeSpan.Zero, TimeSpan.Zero) //do not care about these parameters - GetNextRunTime is overriden and will use exactRunTime!
        {
            if (!runImmediately)
            {
                // Setting lastRunTime to now moves the first run to the next occurrence of the
                // time of day, and never sooner.
                this.lastRunTime = DateTime.Now; //set lastRunTime to prevent calling the callback function at start of the JobScheduledThread (in task list)
            }
            
            this.exactRunTime = exactRunTime;
        }

        public DateTime ExactRunTime
        {
            get { return exactRunTime; }
            set { exactRunTime = value; }
        }

        public override DateTime GetNextRunTime()
        {
            DateTime calculatedRunTime;
            // Only the time-of-day part of exactRunTime is used. With a last run at 10:00 and
            // 09:00 set, 09:00 the same day is not later, so the next run is tomorrow at 09:00.
            if (lastRunTime.Date + exactRunTime.TimeOfDay > lastRunTime) //(today will be next run)
            {
                calculatedRunTime = lastRunTime.Date;
            }
            else //(tomorrow will be next run)
            {
                calculatedRunTime = lastRunTime.Date.AddDays(1.0);
            }
            return calculatedRunTime + exactRunTime.TimeOfDay;
        }

        public override string ToString()
        {
            return string.Format("{0} run in this time {1}", Name, exactRunTime.TimeOfDay);
        }
    }
}
