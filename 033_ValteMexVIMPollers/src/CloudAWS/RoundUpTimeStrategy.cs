using System;

namespace ValteMex.VIM.Pollers.CloudAWS
{
    /// <summary>
    /// Strategy to round provided time to next multiplicity of given <see cref="TimeSpan"/>, e.g. for polling interval 1 minute and now DateTime 15:21 returns 15:22
    /// </summary>
    class RoundUpTimeStrategy : IRoundTimeStrategy
    {
        private readonly TimeSpan _timeSpan;

        public RoundUpTimeStrategy(TimeSpan timeSpan)
        {
            _timeSpan = timeSpan;
        }

        public DateTime RoundTime(DateTime time)
        {
            // Boundaries are counted from DateTime.MinValue ticks, so with 60-second intervals
            // 15:21:30 gives a remainder of 30 seconds.
            long ticksToPeriod = time.Ticks % _timeSpan.Ticks;
            // An exact boundary stays unchanged; otherwise the remainder is filled up, so 15:21:30
            // becomes 15:22:00.
            long ticksToAdd = ticksToPeriod == 0 ? 0 : _timeSpan.Ticks - ticksToPeriod;
            return new DateTime(time.Ticks + ticksToAdd, time.Kind);
        }
    }
}
