/*
 * Exception carrying an ICMP error number, built either from an echo response's code and message
 * or from explicit values. Both paths format the message the same way.
 */
using System;
using ValteMex.Net.ICMP;

namespace ValteMex.Orion.Pollers.Framework.ICMP
{
	public class IcmpResponseException : Exception
	{
		public IcmpResponseException(EchoResponse response)
		{
			if (response == null) throw new ArgumentNullException("response");

			SetValues(response.ErrorCode, response.ErrorMessage);
		}

		public IcmpResponseException(uint errorNumber, string message)
		{
			SetValues(errorNumber, message);
		}

		private void SetValues(uint errorNumber, string message)
		{
			ErrorNumber = errorNumber;
			// For example, error number 5 with message "abc" gives "Error 5 - abc".
			MessageInternal = string.Format("Error {0} - {1}", errorNumber, message);
		}

		public uint ErrorNumber { get; set; }

		public string MessageInternal { get; set; }

		/// <summary>
		/// The base constructor gets no message, so this override supplies the formatted text.
		/// </summary>
		public override string Message
		{
			get
			{
				return MessageInternal;
			}
		}
	}
}
