/*
 * Discovery target given as a first and a last IP address, and those two are what get serialized.
 * It lists its addresses by enumerating an IPAddressRange over the pair. It reports the pair
 * unchanged as its start and end addresses, with a HopLeftCount of zero.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Runtime.Serialization;
using ValteMex.Orion.Discovery.Contract.Interfaces;

namespace ValteMex.Orion.Discovery.Contract.Models
{
    [DataContract(Namespace = "http://schemas.valtemex.com/2008/Orion", Name = "IpRangeTarget")]
    [System.Serializable]
    public class IpRangeTarget : DiscoveryTargetBase, IAddressRangeProvider, System.Collections.Generic.IEnumerable<System.Net.IPAddress>
    {
        public IpRangeTarget()
        {
            this.FirstIP = IPAddress.None;
            this.LastIP = IPAddress.None;
        }

        public IpRangeTarget(string fisrtIp, string lastIp)
        {
            // Null or empty text raises ArgumentException. Text that does not parse is rethrown as
            // a FormatException that quotes both inputs and wraps the parse error.
            if (string.IsNullOrEmpty(fisrtIp))
                throw new System.ArgumentException("fisrtIp");

            if (string.IsNullOrEmpty(lastIp))
                throw new System.ArgumentException("lastIp");

            try
            {
                this.FirstIP = System.Net.IPAddress.Parse(fisrtIp);
                this.LastIP = System.Net.IPAddress.Parse(lastIp);
            }
            catch (System.FormatException ex)
            {
                throw new System.FormatException(string.Format("Unable to parse IP range [{0}]-[{1}]", fisrtIp, lastIp), ex);
            }

        }

        [DataMember]
        public IPAddress FirstIP { get; set; }

        [DataMember]
        public IPAddress LastIP { get; set; }

        public override List<IPAddress> EnumarateIpAdressess()
        {
            return this.ToList();
        }

        public IPAddress StartAddress
        {
            get
            {
                return FirstIP;
            }
        }

        public IPAddress EndAddress
        {
            get { return LastIP; }
        }

        public int HopLeftCount { get { return 0; } }

        public System.Collections.Generic.IEnumerator<System.Net.IPAddress> GetEnumerator()
        {
            var addressRange = new IPAddressRange(FirstIP, LastIP);
            return addressRange.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }
}
