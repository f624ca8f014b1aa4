/*
 * Describes a node feature for status and response time polled by a native agent. Every property
 * returns a fixed value or a resource string, so instances hold no state of their own and the
 * constructor does nothing.
 */
namespace ValteMex.Orion.Core.Models.DiscoveredObjects
{
    using System;
    using System.Runtime.Serialization;

    using ValteMex.Orion.Core.Models.Enums;
    using ValteMex.Orion.Core.Strings;

    /// <summary>
    /// Status and response time monitored by native agent
    /// </summary>
    [Serializable]
    [DataContract(Name = "DCSRIAgent", Namespace = "http://schemas.valtemex.com/2008/Orion")]
    public class DiscoveredStatusResponseTimeAgent : DiscoveredNodeFeature
    {
        /// <summary>
        /// Returns the single static array rather than a copy, so every instance reports the same
        /// two poller types.
        /// </summary>
        public override string[] PollerTypes
        {
            get
            {
                return _pollerTypes;
            }
        }

        public override string TechnologyPollingID
        {
            get { return "Core.Node.StatusResponseTime.Agent"; }
        }

        public override string DisplayName
        {
            get { return Resources.LIBCODE_JT0_1; }
        }

        public override string Icon
        {
            get { return string.Empty; }
        }

        public override int DisplayOrder
        {
            get { return 2; }
        }

        public DiscoveredStatusResponseTimeAgent()
        {
        }

        /// <summary>
        /// Shared by all instances through PollerTypes; holds one status poller name and one
        /// response time poller name.
        /// </summary>
        private static readonly string[] _pollerTypes = new string[] { "N.Status.Agent.Native", "N.ResponseTime.Agent.Native"};
    }
}
