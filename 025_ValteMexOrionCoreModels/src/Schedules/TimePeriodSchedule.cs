using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using NCrontab;
using ValteMex.Orion.Core.Models.Interfaces;

namespace ValteMex.Orion.Core.Models.Schedules
{
    /// <summary>
    /// Defines time period schedule
    /// </summary>
    [Serializable]
    [DataContract(Name = "TimePeriodSchedule", Namespace = "http://schemas.valtemex.com/2008/Core")]
    public class TimePeriodSchedule : ISchedule, IEquatable<ISchedule>
    {
        /// <summary>
        /// Gets or sets the frequency ID.
        /// </summary>
        /// <value>The frequency ID.</value>
        [DataMember]
        public int FrequencyId { get; set; }

        /// <summary>
        /// Gets or sets the start time.
        /// </summary>
        /// <value>The start time.</value>
        [DataMember]
        public DateTime StartTime { get; set; }

        /// <summary>
        /// Gets or sets the end time.
        /// </summary>
        /// <value>The end time.</value>
        [DataMember]
        public DateTime? EndTime { get; set; }

        /// <summary>
        /// Gets or sets the cron expression.
        /// </summary>
        /// <value>The cron expression.</value>
        [DataMember]
        public string CronExpression { get; set; }

        /// <summary>
        /// Gets or sets the display name.
        /// </summary>
        /// <value>The display name.</value>
        [DataMember]
        public string DisplayName { get; set; }

        /// <summary>
        /// No shown code assigns this field, so the getter in practice reads the ID or falls back
        /// to local time.
        /// </summary>
        private TimeZoneInfo cronExpressionTimeZoneInfo;

        /// <summary>
        /// Gets the used time zone for cron expression
        /// </summary>
        public TimeZoneInfo CronExpressionTimeZoneInfo
        {
            get
            {
                var result = cronExpressionTimeZoneInfo;
                if (result != null)
                {
                    return result;
                }

                // An unknown ID makes FindSystemTimeZoneById throw, and this lookup runs again on
                // every read.
                if (!string.IsNullOrEmpty(CronExpressionTimeZoneInfoId))
                {
                    return TimeZoneInfo.FindSystemTimeZoneById(CronExpressionTimeZoneInfoId);
                }

                // With no ID set, the cron expression is read in the server's local time zone.
                return TimeZoneInfo.Local;
            }
        }

        /// <summary>
        /// Gets or sets the duration of the time period.
        /// </summary>
        /// <value>The duration.</value>
        [DataMember]
        public TimeSpan Duration { get; set; }

        /// <summary>
        /// When true, the schedule marks a window in which work is allowed; when false, a window in
        /// which it is blocked.
        /// </summary>
        [DataMember]
        public bool EnabledDuringTimePeriod { get; set; }

        /// <summary>
        /// Time zone ID for CronExpressionTimeZoneInfo
        /// </summary>
        [DataMember]
        public string CronExpressionTimeZoneInfoId {get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="TimePeriodSchedule"/> class.
        /// </summary>
        public TimePeriodSchedule()
        {
            DisplayName = string.Empty;
            // StartTime defaults to the moment of creation in UTC, so earlier run times fall
            // outside the period.
            StartTime = DateTime.UtcNow;
            CronExpression = null;
        }

        #region Object overrides

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <param name="obj">ISchedule instance for which get hash code.</param>
        /// <returns>
        /// A hash code for the current <see cref="T:System.Object"/>.
        /// </returns>
        public int GetHashCode(ISchedule obj)
        {
            var _obj = obj as TimePeriodSchedule;
            if (_obj != null)
            {
                // GetHashCode throws NullReferenceException when DisplayName is null.
                return _obj.FrequencyId.GetHashCode()
                       ^ (_obj.CronExpression != null ? _obj.CronExpression.GetHashCode() : 0)
                       ^ _obj.StartTime.GetHashCode()
                       ^ _obj.EndTime.GetHashCode()
                       ^ _obj.Duration.GetHashCode()
                       ^ _obj.DisplayName.GetHashCode();
            }
            else
            {
                return obj.StartTime.GetHashCode() ^ obj.EndTime.GetHashCode() ^ obj.DisplayName.GetHashCode();
            }
        }

        /// <summary>
        /// Determines whether the specified other is equal.
        /// </summary>
        /// <param name="other">The other.</param>
        public bool Equals(ISchedule other)
        {
            var periodSchedule = other as TimePeriodSchedule;
            if (periodSchedule != null)
            {
                // DisplayName.Equals throws when this DisplayName is null; EnabledDuringTimePeriod
                // and the time zone are not compared.
                return this.FrequencyId == other.FrequencyId &&
                    this.CronExpression == other.CronExpression &&
                    this.StartTime == other.StartTime &&
                    this.EndTime == other.EndTime &&
                    this.DisplayName.Equals(other.DisplayName) && this.Duration == periodSchedule.Duration;
            }
            return false;
        }
        #endregion
        
        /// <summary>
        /// Is time to run inside defined time period schedule?
        /// </summary>
        public bool IsInsideTimePeriod(DateTime timeToRun, DateTime? baseTime)
        {
            return IsInsideTimePeriod(timeToRun, baseTime, false);
        }
        
        /// <summary>
        /// Is time to run inside defined time period schedule? Option to reflect EnableDuringTimePeriod.
        /// </summary>
        public bool IsInsideTimePeriod(DateTime timeToRun, DateTime? baseTime, bool reflectEnableDuringTimePeriod)
        {
            // Without a cron expression the schedule never matches, even when
            // reflectEnableDuringTimePeriod is set.
            if (string.IsNullOrEmpty(CronExpression))
            {
                return false;
            }
        
            // The StartTime and EndTime bounds are checked in the caller's time, before any zone
            // conversion.
            if (timeToRun < StartTime || (EndTime != null && timeToRun > EndTime.Value))
            {
                return false;
            }
        
            // Starting one day early lets a window that opened before baseTime still be found; a
            // window longer than a day is not found.
            DateTime next = (baseTime ?? StartTime).AddDays(-1);
            next = TimeZoneInfo.ConvertTime(next, CronExpressionTimeZoneInfo);
        
            // Both times are converted to the cron time zone so occurrences match the wall clock
            // the expression was written in.
            DateTime now = TimeZoneInfo.ConvertTime(timeToRun, CronExpressionTimeZoneInfo);
            DateTime limit = now.AddSeconds(1);
            //limit is set to next second, because we need to get + 2 occurrences of crontab. To get 2nd next
            //occurrence we need 1 second forfa (not anymore now + smth, for get it we move in past)
            DateTime lastInRange = NCrontab.CrontabSchedule.Parse(CronExpression).GetNextOccurrences(next, limit).ToArray().LastOrDefault();
            // Example: cron 0 22 * * * with Duration 8h and now 03:00 gives a last occurrence of
            // 22:00 the day before; 03:00 lies within 22:00 to 06:00, so the result is in range.
            bool isInRange = now >= lastInRange && now <= lastInRange.Add(Duration);
        
            // in case the reflect flag set to true evaluate the EnabledDuringTimePeriod flags in the comparison
            if (reflectEnableDuringTimePeriod)
            {
                // In reflected mode the result is true inside an allowing window and outside a
                // blocking one.
                return (isInRange && EnabledDuringTimePeriod) || (!isInRange && !EnabledDuringTimePeriod);
            }
        
            return isInRange;
        }

        /// <summary>
        /// Is time to run according selected schedules?
        /// </summary>
        public static bool IsScheduled(DateTime timeToRun, DateTime? baseTime, IEnumerable<TimePeriodSchedule> timePeriodSchedules)
        {
            if (timePeriodSchedules == null)
            {
                throw new ArgumentNullException("timePeriodSchedules");
            }

            // Running needs at least one matching allowing window, unless there are none at all.
            var positive = timePeriodSchedules.Where(tp => tp.EnabledDuringTimePeriod).ToArray();
            var enabled = positive.Length == 0 || positive.Any(tp => tp.IsInsideTimePeriod(timeToRun, baseTime));

            if (enabled)
            {
                // Any matching blocking window vetoes the run, so blocking wins over allowing.
                var negative = timePeriodSchedules.Where(tp => !tp.EnabledDuringTimePeriod).ToArray();
                enabled = negative.Length == 0 || !negative.Any(tp => tp.IsInsideTimePeriod(timeToRun, baseTime));
            }

            return enabled;
        }
    }
}
