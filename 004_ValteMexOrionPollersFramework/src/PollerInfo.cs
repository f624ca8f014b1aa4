/*
 * Splits a poller type name of the form NetObjectType.ResultType.PollingTechnology.PollingMethod
 * into its four parts and joins them back.
 */
using System;
using System.Text;

namespace ValteMex.Orion.Pollers.Framework
{
	public class PollerInfo
	{
		private const char PollerTypeDelimiter = '.';

		public string NetObjectType { get; private set; }
		public string ResultType { get; private set; }
		public string PollingTechnology { get; private set; }
		public string PollingMethod { get; private set; }

		public PollerInfo(string fullname)
		{
			if (string.IsNullOrEmpty(fullname))
			{
				throw new ArgumentNullException("fullname");
			}

			// The split is capped at four parts, so extra dots stay in the method: "A.B.C.D.E"
			// yields PollingMethod "D.E", and ComposeFullName rebuilds the same string. Fewer than
			// three dots throws, while empty parts such as "A..C.D" are accepted.
			var parts = fullname.Split(new[] { PollerTypeDelimiter }, 4);
			if (parts.Length < 4)
			{
				throw new ArgumentException("Invalid poller fullname syntax.", "fullname");
			}
			this.NetObjectType = parts[0];
			this.ResultType = parts[1];
			this.PollingTechnology = parts[2];
			this.PollingMethod = parts[3];
		}

		public PollerInfo()
		{
			// These empty parts compose to "...".
			this.NetObjectType = string.Empty;
			this.ResultType = string.Empty;
			this.PollingTechnology = string.Empty;
			this.PollingMethod = string.Empty;
		}

		public string ComposeFullName()
		{
			var sb = new StringBuilder();
			sb.Append(this.NetObjectType);
			sb.Append(PollerTypeDelimiter);
			sb.Append(this.ResultType);
			sb.Append(PollerTypeDelimiter);
			sb.Append(this.PollingTechnology);
			sb.Append(PollerTypeDelimiter);
			sb.Append(this.PollingMethod);
			return sb.ToString();
		}

		public static PollerInfo Parse(string pollerType)
		{
			return new PollerInfo(pollerType);
		}
	}
}
