/*
 * SNMP response exception that also carries a partial result as a jagged COID array. Both
 * constructors require that array to be non-null.
 */
using ValteMex.Net.SNMP;
using System;

namespace ValteMex.Orion.Pollers.Framework.SNMP
{
	public class SnmpTableResponseException : SnmpResponseException
	{
		/// <summary>
		/// The setter is private, so only the constructors assign the partial result.
		/// </summary>
		public COID[][] PartialResult { get; private set; }

		public SnmpTableResponseException(SNMPResponse response, COID[][] partialResult) : base(response)
		{
			// This check runs after the base constructor, so a null partial result throws only
			// once the base exception has been built.
			if (partialResult == null) throw new ArgumentNullException("partialResult");
			PartialResult = partialResult;
		}

		public SnmpTableResponseException(uint errorNumber, string message, COID[][] partialResult)
			: base(errorNumber, message)
		{
			if (partialResult == null) throw new ArgumentNullException("partialResult");
			PartialResult = partialResult;
		}
	}
}
