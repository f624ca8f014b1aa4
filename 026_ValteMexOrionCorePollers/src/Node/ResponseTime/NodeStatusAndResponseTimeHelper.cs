/*
 * Turns one probe's time into result sections, writing only the parts the polled-data flags
 * request. A time of 15 ms with both flags gives ResponseTime 15 and Status Up. A time of -1 gives
 * ResponseTime -1 and Status Down.
 */
using System;
using ValteMex.Orion.Core.Pollers.Node.ResponseTime.Results;
using ValteMex.Orion.Core.Pollers.Node.ResponseTime.Settings;

namespace ValteMex.Orion.Core.Pollers.Node.ResponseTime
{
    public static class NodeStatusAndResponseTimeHelper
    {
        public const int STAT_UNKNOWN = -2;
        /// <summary>
        /// Sentinel for no response. It is also stored as the response time itself when the node is
        /// silent.
        /// </summary>
        public const int STAT_NORESPONSE = -1;

        internal static void  BuildResult(NodeStatusAndResponseTimeResult result, int responseTime, PolledDataFlags polledData)
        {
            // Stamped on every call, so each fast-poll retry refreshes the time.
            result.ObservationTime = DateTime.UtcNow;

            // Any value other than -1 counts as a response, including 0.
            if (responseTime != STAT_NORESPONSE)
            {
                if (polledData.IsResponseTimePolled())
                {
                    result.ResponseTime = new NodeResponseTimeResult() { ResponseTimeMilliseconds = responseTime };
                }

                if (polledData.IsStatusPolled())
                {
                    result.Status =  new NodeStatusResult() { PolledStatus = NodePolledStatusEnum.Up };
                }
                return;
            }

            if (polledData.IsResponseTimePolled())
            {
                result.ResponseTime = new NodeResponseTimeResult() { ResponseTimeMilliseconds = STAT_NORESPONSE };
            }

            if (polledData.IsStatusPolled())
            {
                result.Status = new NodeStatusResult() { PolledStatus = NodePolledStatusEnum.Down };
            }
        }
    }
}
