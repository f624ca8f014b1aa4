using System;

namespace ValteMex.VIM.Pollers.CloudAWS
{
    /// <summary>
    /// Strategy to round provided time to previous multiplicity of given <see cref="TimeSpan"/>, e.g. for polling interval 1 minute and now DateTime 15:21 returns 15:21
    /// </summary>
    class RoundDownTimeStrategy : IRoundTimeStrategy
    {
        private readonly TimeSpan _round;
        public RoundDownTimeStrategy(TimeSpan round)
        {
            _round = round;
        }
        public DateTime RoundTime(DateTime time)
        {
            // A zero TimeSpan makes this modulo throw DivideByZeroException.
            long ticksToPeriod = time.Ticks % _round.Ticks;
            // Dropping the remainder keeps Kind, so 15:21:30 becomes 15:21:00 and exact boundaries
            // are returned as given.
            return new DateTime(time.Ticks - ticksToPeriod, time.Kind);
        }
    }
}
