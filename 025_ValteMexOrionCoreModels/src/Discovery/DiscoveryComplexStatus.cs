namespace ValteMex.Orion.Core.Models.Discovery
{
    using System;

    using ValteMex.Orion.Core.Models.Enums;

    /// <summary>
    /// Discovery status with more information about its phase
    /// </summary>
    [Serializable]
    public struct DiscoveryComplexStatus
    {
        /// <summary>
        /// The status of discovery
        /// </summary>
        public DiscoveryStatus Status;

        /// <summary>
        /// The description
        /// </summary>
        public string Description;

        /// <summary>
        /// Section in which the discovery process lies
        /// </summary>
        public DiscoveryPhase Phase;

        /// <summary>
        /// Initializes a new instance of the DiscoveryComplexStatus struct
        /// </summary>
        /// <param name="status">Discovery status</param>
        /// <param name="description">Description of discovery</param>
        public DiscoveryComplexStatus(DiscoveryStatus status, string description)
            : this(status, description, DiscoveryPhase.Unknown)
        {
        }

        /// <summary>
        /// Initializes a new instance of the DiscoveryComplexStatus struct based on specified status, description and phase
        /// </summary>
        /// <param name="status">Discovery status</param>
        /// <param name="description">Description of discovery</param>
        /// <param name="phase">Description of discovery phases</param>
        public DiscoveryComplexStatus(DiscoveryStatus status, string description, DiscoveryPhase phase)
        {
            // Unlike OrionDiscoveryJobProgressInfo, this struct has no DataContract; under binary
            // serialization all three fields are written.
            this.Status = status;
            this.Phase = phase;
            this.Description = description;
        }

        /// <summary>
        /// Gets string representation of structure
        /// </summary>
        /// <returns>string representing structure</returns>
        public override string ToString()
        {
            // The phase is left out of the text, so two statuses that differ only by phase print
            // the same.
            return string.Format("{0} - {1}", this.Status, this.Description);
        }
    }
}
