/*
 * Public request type whose constructors prepare the inherited request state: empty, copied from
 * another request, timed, or seeded from a response's inner request.
 */
namespace ValteMex.Net.SNMP
{
	public class SNMPRequest : SNMPRequestBase
	{
		public SNMPRequest() 
		{}

		public SNMPRequest(SNMPRequest req) : base(req) 
		{}

		/// <summary>
		/// With measureDuration the response reports the round trip time in Duration.
		/// </summary>
		public SNMPRequest(bool measureDuration)
		{
			request.MeasureDuration = measureDuration;
		}

		public SNMPRequest(SNMPResponse response)
		{
            // Uses a fresh Request when either the response or its inner request is null.
            if (null != response && response.request != null)
            {
                request = new Request(response.request);
            }
            else
            {
                request = new Request();
            }
            // Ties the inherited oid collection to the request object just assigned.
            oids.SetInnerRequest(request);
		}

		public SNMPRequest Clone()
		{
			return new SNMPRequest(this);
		}
	}
}
