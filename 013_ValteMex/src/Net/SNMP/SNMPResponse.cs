using System;

namespace ValteMex.Net.SNMP
{
	/// <summary>
	/// Result of a query: the request as it came back, with the returned OIDs and errors.
	/// </summary>
	public class SNMPResponse : SNMPRequestBase
	{
		public SNMPResponse()
		{
		}

		/// <summary>
		/// Time from sending the last packet to receiving its reply, for requests made with
		/// measureDuration; zero otherwise.
		/// </summary>
		public TimeSpan Duration
		{
			get
			{
				lock (this)
				{
					if (request == null || !request.MeasureDuration)
						return TimeSpan.Zero;
					return request.TimeStamp - request.SendTime;
				}
			}
		}
	}
}
