namespace ValteMex.Orion.Core.Models.Discovery
{
    using System;

    /// <summary>
    /// Represents range of IPv4 addresses
    /// </summary>
    [Serializable]
    public class IPAddressRange
    {
        /// <summary>
        /// First IP address
        /// </summary>
        public string RangeBegin { get; set; }

        /// <summary>
        /// Last IP address
        /// </summary>
        public string RangeEnd { get; set; }
    }
}
