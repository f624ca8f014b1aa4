/*
 * Serializable envelope around a poll result, with its assignment, result type and outcome, plus
 * text forms for logging. The general form prints the poller, the net object and the error; the
 * formatted form builds a comma-separated list from single-letter codes.
 */
using System;
using System.Runtime.Serialization;
using System.Text;
using ValteMex.Orion.Core.Common.Models;

namespace ValteMex.Orion.Pollers.Framework
{
	[DataContract(Name = "PurePollerResultBase", Namespace = "http://schemas.valtemex.com/2008/Orion")]
	[Serializable]
	public class PollerResultWrapper : IFormattable
	{
		public PollerResultWrapper()
		{
			this.PollerAssignment = null;
			this.PollerResult = null;
			this.Outcome = ResultState.Unknown;
			this.ResultType = string.Empty;
		}

		[DataMember]
		public PollerAssignment PollerAssignment { get; set; }

		[DataMember]
		public PollerResultBase PollerResult { get; set; }

		[DataMember]
		public string ResultType { get; set; }

		[DataMember]
		public ResultState Outcome { get; set; }

		public override string ToString()
		{
			var buf = new StringBuilder("PollerResultWrapper: ");
			if (PollerAssignment != null)
			{
				buf.AppendFormat("PollerType={0}", PollerAssignment.PollerType);
				buf.AppendFormat(", NetObject={0}:{1}", PollerAssignment.NetObjectType, PollerAssignment.NetObjectID);
			}
			if (PollerResult != null && PollerResult.Error != null)
			{
				// The error code prints in hex, so 4000 appears as FA0.
				buf.AppendFormat(" ErrorCode={0:X}", PollerResult.Error.ErrorCode);
				if (PollerResult.Error.ErrorMessage != null)
				{
					buf.AppendFormat(", ErrorMessage={0}", PollerResult.Error.ErrorMessage);
				}
			}
			return buf.ToString();
		}

		public string ToString(string format, IFormatProvider formatProvider)
		{
			// A custom formatter supplied by the provider takes over the whole output.
			var customFormatter = formatProvider?.GetFormat(GetType()) as ICustomFormatter;
			if (customFormatter != null)
			{
				return customFormatter.Format(format, this, formatProvider);
			}

			// Null and "G" fall back to the general form; an empty format skips the loop and
			// returns an empty string.
			if (format == null || format.Equals("G"))
			{
				return ToString();
			}

			var buf = new StringBuilder();
			// Letters are handled in order and may repeat: "pe" gives "PollerType=...,
			// ErrorCode=...", and a part whose source is null is skipped without a separator. Any
			// unknown letter discards what was built and returns the general form.
			foreach (char c in format.ToCharArray())
			{
				switch (c)
				{
					case 'p':
						if (PollerAssignment != null)
						{
							if (buf.Length != 0)
							{
								buf.Append(", ");
							}
							buf.AppendFormat("PollerType={0}", PollerAssignment.PollerType);
						}
						break;
					case 'n':
						if (PollerAssignment != null)
						{
							if (buf.Length != 0)
							{
								buf.Append(", ");
							}
							buf.AppendFormat("NetObject={0}:{1}", PollerAssignment.NetObjectType, PollerAssignment.NetObjectID);
						}
						break;
					case 'o':
						if (PollerResult != null)
						{
							if (buf.Length != 0)
							{
								buf.Append(", ");
							}
							// This prints the inner result's outcome, not the wrapper's own
							// Outcome property.
							buf.AppendFormat("Outcome={0}", PollerResult.Outcome);
						}
						break;
					case 'e':
						if (PollerResult != null && PollerResult.Error != null)
						{
							if (buf.Length != 0)
							{
								buf.Append(", ");
							}
							buf.AppendFormat("ErrorCode={0:X}", PollerResult.Error.ErrorCode);
							if (PollerResult.Error.ErrorMessage != null)
							{
								buf.AppendFormat(", ErrorMessage={0}", PollerResult.Error.ErrorMessage);
							}
						}
						break;
					default:
						return ToString();
				}
			}
			return buf.ToString();
		}
	}
}
