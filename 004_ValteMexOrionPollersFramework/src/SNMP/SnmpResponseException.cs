using System;
using System.Text;
using ValteMex.Net.SNMP;

namespace ValteMex.Orion.Pollers.Framework.SNMP
{
	/// <summary>
	/// Exception related with invalid SNMP responses.
	/// </summary>
	public class SnmpResponseException : Exception
	{
		/// <summary>
		/// Form an exception from a SNMPResponse object
		/// </summary>
		public SnmpResponseException(SNMPResponse response)
		{
			if (response == null)
			{
				throw new ArgumentNullException("response");
			}

			StringBuilder messageSb = new StringBuilder();
			uint error = 0;
			// A zero transport error can still carry per-OID error values, so each value type is
			// checked.
			if (response.ErrorNumber == 0)
			{
				foreach (COID coid in response.OIDs)
				{
					if (coid.ValueType == SNMPValueType.SNMPSTRINGERROR
						|| coid.ValueType == SNMPValueType.SNMPINTERROR
						|| coid.ValueType == SNMPValueType.SNMPERROR
						|| coid.ValueType == SNMPValueType.SNMPVALUEERROR
						|| coid.ValueType == SNMPValueType.SNMPNoSuchObjectValue
						|| coid.ValueType == SNMPValueType.SNMPNoSuchInstanceValue
						|| coid.ValueType == SNMPValueType.SNMPEndOfMibViewValue
						|| coid.ValueType == SNMPValueType.SNMPNullValue)
					{
						// Every bad OID sets the same code 31002 and adds one line to the message;
						// if no OID has an error value, the error stays 0 and the message is
						// empty.
						error = 31002;
						messageSb.AppendFormat("Invalid OID-{0}-ValueType-{1}\n", coid.OID, coid.ValueType);
					}
				}
			}
			else
			{
				// A transport-level error takes precedence, and the per-OID values are not
				// inspected.
				error = response.ErrorNumber;
				messageSb.Append(response.ErrorDescription);
			}
			SetValues(error, messageSb.ToString());
		}

		/// <summary>
		/// Form an exception from a case where we don't have the whole SNMPResponse object.
		/// </summary>
		public SnmpResponseException(uint errorNumber, string message)
		{
			SetValues(errorNumber, message);
		}

		private void SetValues(uint errorNumber, string message)
		{
			this.ErrorNumber = errorNumber;
			// For 31002 with OID x the message starts "Error 31002 - Invalid OID-x-...".
			this.MessageInternal = string.Format("Error {0} - {1}", errorNumber, message);
		}

		/// <summary>
		/// Error number.
		/// </summary>
		public uint ErrorNumber { get; set; }

		/// <summary>
		/// Error message.
		/// </summary>
		public string MessageInternal { get; set; }

		/// <summary>
		/// Message with extended details.
		/// </summary>
		public override string Message
		{
			get
			{
				// Message is overridden because the base constructor was given no message.
				return MessageInternal;
			}
		}
	}
}
