// Stands in for the agent management messaging contract's ping response.
using System;
using System.Globalization;

namespace ValteMex.AgentManagement.Messaging.Contract.MessageResponses
{
    public static class PingResponse
    {
        /// <summary>
        /// The response data of a subscriber that is up, naming its version.
        /// </summary>
        public static string CreateUpResponse(Version version)
        {
            return string.Format(CultureInfo.InvariantCulture, "UP {0}", version);
        }
    }
}
