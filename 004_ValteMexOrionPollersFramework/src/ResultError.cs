/*
 * Serializable error code and message attached to poll results; a code of 0 and a null message are
 * left out when serialized.
 */
using System;
using System.Runtime.Serialization;

namespace ValteMex.Orion.Pollers.Framework
{
	[DataContract(Name = "ResultError", Namespace = "http://schemas.valtemex.com/2008/Orion")]
	[Serializable]
	public class ResultError
	{
		public const int ERROR_CODE_NO_OIDS_RETURNED = 4000;

		[DataMember(EmitDefaultValue = false)]
		public uint ErrorCode { get; set; }

		[DataMember(EmitDefaultValue = false)]
		public string ErrorMessage { get; set; }

		public ResultError()
			: this(0, null)
		{
		}

		public ResultError(uint errorCode)
			: this(errorCode, null)
		{
		}

		public ResultError(uint errorCode, string errorMessage)
		{
			this.ErrorCode = errorCode;
			this.ErrorMessage = errorMessage;
		}

		/// <summary>
		/// Shared instance with code 0 and no message, the same values the parameterless
		/// constructor produces.
		/// </summary>
		public static ResultError NoErrorInstance = new ResultError(0);

		public override string ToString()
		{
			var buf = new System.Text.StringBuilder("ResultError: ");
			// Hex output: code 4000 prints as "ErrorCode=FA0".
			buf.AppendFormat("ErrorCode={0:X}", ErrorCode);
			if (ErrorMessage != null)
			{
				buf.AppendFormat(", ErrorMessage={0}", ErrorMessage);
			}
			return buf.ToString();
		}
	}
}
