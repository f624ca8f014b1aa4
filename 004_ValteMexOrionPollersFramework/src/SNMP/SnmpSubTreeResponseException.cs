using System;
using System.Collections.Generic;
using ValteMex.Net.SNMP;

namespace ValteMex.Orion.Pollers.Framework.SNMP
{
    /// <summary>
    /// Exception related with SNMP gets. It also keeps PartialResult.
    /// </summary>
    public class SnmpSubTreeResponseException : SnmpResponseException
    {
        /// <summary>
        /// Initialize a SnmpResponseException from an SnmpResponse.
        /// </summary>
        public SnmpSubTreeResponseException(SNMPResponse response, List<COID> partialResult)
            : base(response)
        {
            // The list is required so that handlers can always read partial results without a null
            // check; an empty list is allowed.
            if (partialResult == null) { throw new ArgumentNullException("partialResult"); }
            PartialResult = partialResult;
        }

        /// <summary>
        /// Initialize a SnmpResponseException with explicit error information.
        /// </summary>
        public SnmpSubTreeResponseException(uint errorNumber, string message, List<COID> partialResult)
            : base(errorNumber, message)
        {
            if (partialResult == null) { throw new ArgumentNullException("partialResult"); }
            PartialResult = partialResult;
        }

        /// <summary>
        /// This holds the partial results of a SNMP subtree query that didnt finish
        /// </summary>
        public List<COID> PartialResult { get; private set; }
    }
}
