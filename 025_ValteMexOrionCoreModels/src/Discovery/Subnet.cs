namespace ValteMex.Orion.Core.Models.Discovery
{
    using System;
    using System.Runtime.Serialization;

    using ValteMex.Common.Net;
    using System.Net;
    using System.Net.Sockets;
    using ValteMex.Orion.Core.Strings;

    /// <summary>
    /// The serializable class representing a subnet address or the selected subnet
    /// </summary>
    [Serializable]
    [DataContract(Name = "Subnet", Namespace = "http://schemas.valtemex.com/2008/Orion")]
    public class Subnet
    {
        /// <summary>
        /// Only the IP, mask and selection are serialized; the derived class values and the cached
        /// CIDR text are worked out again on demand.
        /// </summary>
        [DataMember(Name = "SubnetIP", Order = 1)]
        private string subnetIP;

        [DataMember(Name = "SubnetMask", Order = 1)]
        private string subnetMask;

        [DataMember(Name = "Selected", Order = 1)]
        private bool selected;

        private ulong subnetID;
        private uint subnetClassID;
        private string subnetClass;
        private string className;
        private string rawCIDRValue;

        /// <summary>
        /// Initializes a new instance of the <see cref="Subnet"/> class
        /// </summary>
        public Subnet()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Subnet"/> class
        /// </summary>
        /// <param name="subnetIP">The subnet ip</param>
        /// <param name="subnetMask">The subnet mask</param>
        public Subnet(string subnetIP, string subnetMask)
        {
            // The parameters are reassigned after normalization; the fields are set further down.
            subnetIP = HostHelper.NormalizeIPAddress(subnetIP);
            subnetMask = HostHelper.NormalizeIPAddress(subnetMask);

            var ip = HostHelper.ConvertIPAddressToLong(subnetIP);
            var mask = HostHelper.ConvertIPAddressToLong(subnetMask);
            ip &= mask;

            this.subnetIP = HostHelper.ConvertLongToIPAddress(ip);
            this.subnetMask = HostHelper.ConvertLongToIPAddress(mask);

            this.Selected = true;
            // Throws ArgumentOutOfRangeException for addresses outside classes A to C, so such
            // subnets cannot be built through this constructor.
            this.CalculateSubnet();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Subnet"/> class
        /// </summary>
        /// <param name="subnetIP">The subnet ip</param>
        /// <param name="subnetMask">The subnet mask</param>
        /// <param name="selected">indicating if the subnet is selected by user</param>
        public Subnet(string subnetIP, string subnetMask, bool selected) : this(subnetIP, subnetMask)
        {
            this.Selected = selected;
        }

        /// <summary>
        /// Gets or sets the subnet ip
        /// </summary>
        public string SubnetIP
        {
            get { return this.subnetIP; }
            // Setting the IP or mask directly clears the cached CIDR text and SubnetID, but not
            // the class values.
            set { this.subnetIP = value; this.rawCIDRValue = null; this.subnetID = 0; }
        }

        /// <summary>
        /// Gets or sets the subnet mask
        /// </summary>
        public string SubnetMask
        {
            get { return this.subnetMask; }
            set { this.subnetMask = value; this.rawCIDRValue = null; this.subnetID = 0; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the subnet is selected
        /// </summary>
        public bool Selected
        {
            get { return this.selected; }
            set { this.selected = value; }
        }

        /// <summary>
        /// Gets the subnet class
        /// </summary>
        public string SubnetClass
        {
            get
            {
                // Recomputed while empty; an IP outside classes A to C throws here.
                if (string.IsNullOrEmpty(this.subnetClass))
                {
                    this.CalculateSubnet();
                }

                return this.subnetClass;
            }
        }

        /// <summary>
        /// Gets the class name
        /// </summary>
        public string ClassName
        {
            get
            {
                if (string.IsNullOrEmpty(this.className))
                {
                    this.CalculateSubnet();
                }

                return this.className;
            }
        }

        /// <summary>
        /// Gets the subnet class id
        /// </summary>
        public uint SubnetClassID
        {
            get
            {
                if (string.IsNullOrEmpty(this.subnetClass))
                {
                    this.CalculateSubnet();
                }

                return this.subnetClassID;
            }
        }

        /// <summary>
        /// Gets the subnet id
        /// </summary>
        public ulong SubnetID
        {
            get
            {
                // Zero means not yet worked out, so an all-zero IP and mask is computed again on
                // every read.
                if (this.subnetID == 0)
                {
                    var indiceIP = HostHelper.ConvertIPAddressToLong(this.SubnetIP);
                    var indiceMask = HostHelper.ConvertIPAddressToLong(this.SubnetMask);
                    this.subnetID = ((ulong)indiceIP << 32) + indiceMask;
                }

                return this.subnetID;
            }
        }

        /// <summary>
        /// Gets or sets subnet in CIDR format
        /// </summary>
        public string SubnetCIDR
        {
            get
            {
                // Holds text that the setter could not parse, so the value is returned exactly as
                // it was entered; IsValidCIDR relies on this.
                if (this.rawCIDRValue != null)
                {
                    return this.rawCIDRValue;
                }

                if (string.IsNullOrWhiteSpace(this.SubnetIP))
                {
                    return string.Empty;
                }

                // The mask must be filled in whenever the IP is; an empty mask makes
                // IPAddress.Parse throw.
                var maskBytes = IPAddress.Parse(this.SubnetMask).GetAddressBytes();

                int mask = 0;
                foreach (var maskValue in maskBytes)
                {
                    for (var i = 0; i < 8; i++)
                    {
                        mask += (maskValue >> i) & 0x1;
                    }
                }

                this.rawCIDRValue = string.Format("{0}/{1}", this.SubnetIP, mask);

                return this.rawCIDRValue;
            }

            set
            {
                // Everything is cleared first, so invalid input leaves an empty subnet with only
                // the raw text kept.
                this.SubnetIP = string.Empty;
                this.SubnetMask = string.Empty;
                this.rawCIDRValue = value;
                this.className = string.Empty;
                this.subnetClass = string.Empty;
                this.subnetClassID = 0;

                // if the format is not valid simply return
                if (string.IsNullOrWhiteSpace(value))
                {
                    return;
                }

                var parts = value.Split('/');
                if (parts.Length != 2)
                {
                    return;
                }

                try
                {
                    var cidr = Convert.ToInt32(parts[1]);
                    // A prefix of zero is rejected, since a shift by 32 on a uint leaves the value
                    // unchanged and would produce a full mask.
                    if (cidr > 0 && cidr <= 32)
                    {
                        this.SubnetIP = parts[0];
                        // For example a prefix of 24 gives 0xFFFFFF00, which is 255.255.255.0. The
                        // IP part is stored as given, without clearing host bits.
                        this.SubnetMask = HostHelper.ConvertLongToIPAddress(0xFFFFFFFF << (32 - cidr));
                        // Parsing succeeded, so the getter builds the text from the IP and mask
                        // again.
                        this.rawCIDRValue = null;
                    }
                }
                catch (Exception)
                {
                    // in case of invalid format of cidr the subnet stays cleared
                }
            }
        }

        /// <summary>
        /// Validates SubnetCIDR value
        /// </summary>
        public bool IsValidCIDR()
        {
            //check if value is not empty
            string value = this.SubnetCIDR;
            // Runs the SubnetCIDR getter, so a valid subnet is turned back into text before the
            // check.
            if (string.IsNullOrEmpty(value))
            {
                return false;
            }

            //check if value has a valid format (ip/cidr)
            string[] parts = value.Split('/');
            if (parts.Length != 2)
            {
                return false;
            }

            //check cidr
            try
            {
                //check ip format
                if (!HostHelper.IsValidIPv4Format(parts[0]))
                {
                    return false;
                }

                // Called only to throw on an address that passes the format check but cannot be
                // converted; the result is not used.
                HostHelper.ConvertIPAddressToLong(parts[0]);

                var cidr = Convert.ToInt32(parts[1]);
                if (cidr > 0 && cidr <= 32)
                {
                    return true;
                }

                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Determines whether this instance is equal to another Subnet.
        /// </summary>
        /// <param name="obj">
        /// this parameter is Subnet
        /// </param>
        /// <returns>
        /// Returns true if the objects are equal, false if not
        /// </returns>
        public bool Equals(Subnet obj)
        {
            if (obj == null)
            {
                return false;
            }

            // Compares references with the == operator, which this class does not overload.
            if (this == obj)
            {
                return true;
            }

            // Compares the strings exactly, so the same address written in different forms counts
            // as different.
            return object.Equals(obj.SubnetIP, this.SubnetIP) &&
                   object.Equals(obj.SubnetMask, this.SubnetMask);
        }

        /// <summary>
        /// Determines whether this instance is equal to another object
        /// </summary>
        /// <param name="obj">
        /// the argument is an object
        /// </param>
        /// <returns>
        /// If the objects are the same it returns true, false if not.
        /// </returns>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (this == obj)
            {
                return true;
            }

            // An exact type match, so a subclass is never equal to a Subnet through this overload.
            if (obj.GetType() != typeof(Subnet))
            {
                return false;
            }

            return this.Equals((Subnet)obj);
        }

        /// <summary>
        /// Serves as a hash function for a particular type
        /// </summary>
        /// <returns>
        /// A hash code for the current System.Object
        /// </returns>
        public override int GetHashCode()
        {
            // Built from the same two fields that Equals compares, keeping the hash consistent
            // with equality.
            return ((this.SubnetIP != null ? this.SubnetIP.GetHashCode() : 0) * 397) ^ (this.SubnetMask != null ? this.SubnetMask.GetHashCode() : 0);
        }

        public static string GetSubnetClass(string ip, out uint mask)
        {
            mask = 0;
            var convertIPAddressToLong = HostHelper.ConvertIPAddressToLong(ip);
            // Classful rules based on the leading bits of the address: 0 is class A with an /8
            // mask, 10 is class B with /16, and 110 is class C with /24.
            if ((convertIPAddressToLong & 0x80000000) == 0x0)
            {
                mask = 0xFF000000;
                return "A";
            }
            if ((convertIPAddressToLong & 0x40000000) == 0x0)
            {
                mask = 0xFFFF0000;
                return "B";
            }
            if ((convertIPAddressToLong & 0x20000000) == 0x0)
            {
                mask = 0xFFFFFF00;
                return "C";
            }

            // Class D and E addresses have no classful mask; mask stays zero and null is returned.
            return null;
        }

        private void CalculateSubnet()
        {
            uint mask;
            var ip = this.SubnetIP;
            var ipLong = HostHelper.ConvertIPAddressToLong(ip);
            this.className = GetSubnetClass(ip, out mask);
            if (this.className == null)
            {
                throw new ArgumentOutOfRangeException("subnet class");
            }

            this.subnetClassID = ipLong & mask;
            this.subnetClass = string.Format(Resources.WEBCODE_VB0_2, this.className, HostHelper.ConvertLongToIPAddress(this.subnetClassID), HostHelper.ConvertLongToIPAddress(mask));
        }

        /// <summary>
        /// Determines if an IP address falls in this subnet
        /// </summary>
        /// <param name="ipAddress">
        /// IP address to test
        /// </param>
        /// <returns>
        /// true is it belongs to the subnet, otherwise false
        /// </returns>
        public bool AdressInSubnet(IPAddress ipAddress)
        {
            if (ipAddress == null)
            {
                throw new ArgumentNullException("ipAddress");
            }

            // Only IPv4 addresses are accepted, because the conversion below works on 32-bit
            // values.
            if (ipAddress.AddressFamily != AddressFamily.InterNetwork)
            {
                throw new ArgumentException("ipAddress is not valid IPv4 address");
            }

            var ip = HostHelper.ConvertIPAddressToLong(this.SubnetIP);
            var mask = HostHelper.ConvertIPAddressToLong(this.SubnetMask);

            var ipLong = HostHelper.ConvertIPAddressToLong(ipAddress.ToString());

            // SubnetIP set through SubnetCIDR may keep host bits, so both sides are masked.
            return (ipLong & mask) == (ip & mask);
        }
    }
}
