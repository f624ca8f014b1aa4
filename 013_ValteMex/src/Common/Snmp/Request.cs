using System.Collections.Generic;

namespace ValteMex.Common.Snmp
{
    /// <summary>
    /// Base request object to make snmp requests
    /// </summary>
    public class Request
    {
        private RequestType m_RequestType;
        private IList<Instance> m_OIDs;

        /// <summary>
        /// Initializes a instance of the Request object
        /// </summary>
        /// <param name="requesttype">The request type to make</param>
        public Request(RequestType requesttype)
        {
            m_RequestType = requesttype;
            // The list starts empty, and callers add OIDs through the OIDs property.
            m_OIDs = new List<Instance>();
        }

        /// <summary>
        /// Gets or sets the RequestType
        /// </summary>
        public RequestType RequestType
        {
            get { return m_RequestType; }
            set { m_RequestType = value; }
        }

        /// <summary>
        /// Gets the list of OID instances to make a request
        /// </summary>
        public IList<Instance> OIDs
        {
            // The live list is exposed, so changes made by callers go straight into the request.
            get { return m_OIDs; }
        }

    }//end of class
}// end of using namespace
