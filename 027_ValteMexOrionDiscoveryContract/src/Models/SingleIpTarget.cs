/*
 * Discovery target for one IP address; that address is serialized, and it is listed as a
 * one-element list.
 */
using System.Collections.Generic;
using System.Net;
using System.Runtime.Serialization;

namespace ValteMex.Orion.Discovery.Contract.Models
{
    [DataContract(Namespace = "http://schemas.valtemex.com/2008/Orion", Name = "SingleIpTarget")]
    [System.Serializable]
    public class SingleIpTarget : DiscoveryTargetBase
    {
        public SingleIpTarget()
        {
            // An unset target holds IPAddress.None, so listing returns that address rather than an
            // empty list.
            this.IP = IPAddress.None;
        }

        public SingleIpTarget(string ip)
        {
            // Null or empty text raises ArgumentException. Text that does not parse becomes a
            // FormatException that quotes the input and wraps the parse error.
            if (string.IsNullOrEmpty(ip))
                throw new System.ArgumentException("ip is not valid");

            try
            {
                this.IP = System.Net.IPAddress.Parse(ip);
            }
            catch (System.FormatException ex)
            {
                throw new System.FormatException(string.Format("Unable to parse IP [{0}]", ip), ex);
            }
        }

        [DataMember]
        public IPAddress IP { get; set; }

        public override List<IPAddress> EnumarateIpAdressess()
        {
            return new List<IPAddress>() { this.IP };
        }
    }
}
