/*
 * Models a discovered vSphere device whose values live in the base class's InternalProperties map
 * instead of fields. The constructor registers one typed DiscoveredPropertyOfT per value under a
 * key built from PREFIX plus the property name. Each public property then reads or writes the
 * Value of its entry, casting it back to the declared type. The constructor must finish
 * registering before anything touches a property, since every accessor looks its entry up by key.
 */
using System.Collections.Generic;
using System.Net;
using ValteMex.Orion.Discovery.Contract;
using ValteMex.Orion.Discovery.Contract.Features;

namespace ValteMex.VIM.Contract.Model
{
    public class VMwareVSphereDeviceModel : DiscoveredFeatureBase
    {
        public VMwareVSphereDeviceModel()
            : base()
        {
            // Keys use the C# property name, e.g. PREFIX + "IsESX" gives
            // "VIM.VMwareVSphereDevice.IsESX", while the name handed to DiscoveredPropertyOfT can
            // differ in case ("...isESX"); the accessors always go through the key.
            InternalProperties.Add(PREFIX + "IsESX", new DiscoveredPropertyOfT<bool?>("VIM.VMwareVSphereDevice.isESX"));
            InternalProperties.Add(PREFIX + "ParentVcenterIP", new DiscoveredPropertyOfT<string>("VIM.VMwareVSphereDevice.parentVcenterIP"));
            InternalProperties.Add(PREFIX + "IpAddresses", new DiscoveredPropertyOfT<List<string>>("VIM.VMwareVSphereDevice.ipAddresses"));
            InternalProperties.Add(PREFIX + "IpAddressesValid", new DiscoveredPropertyOfT<List<IPAddress>>("VIM.VMwareVSphereDevice.ipAddressesValid"));
            InternalProperties.Add(PREFIX + "IpAddressesForConsole", new DiscoveredPropertyOfT<List<IPAddress>>("VIM.VMwareVSphereDevice.IpAddressesForConsole"));
            InternalProperties.Add(PREFIX + "ProductVersion", new DiscoveredPropertyOfT<string>("VIM.VMwareVSphereDevice.productVersion"));
            InternalProperties.Add(PREFIX + "ProductName", new DiscoveredPropertyOfT<string>("VIM.VMwareVSphereDevice.ProductName"));
            InternalProperties.Add(PREFIX + "SubItemsAlreadyGenerated", new DiscoveredPropertyOfT<bool>("VIM.VMwareVSphereDevice.SubItemsAlreadyGenerated"));
            InternalProperties.Add(PREFIX + "VCenterInfo", new DiscoveredPropertyOfT<VMwareVCenterInfo>("VIM.VMwareVSphereDevice.VCenterInfo"));


            // These assignments come after the registrations because the setters index
            // InternalProperties by key; the three list values start out as empty lists.
            this.IpAddresses = new List<string>();
            this.IpAddressesValid = new List<IPAddress>();
            this.IpAddressesForConsole = new List<IPAddress>();
        }

        /// <summary>
        /// Equals ElementName plus a trailing dot, so every key shares the element's name as its
        /// prefix.
        /// </summary>
        private const string PREFIX = "VIM.VMwareVSphereDevice.";

        public override string ElementName
        {
            get { return "VIM.VMwareVSphereDevice"; }
        }

        public List<IPAddress> IpAddressesForConsole
        {
            get { return (List<IPAddress>)InternalProperties[PREFIX + "IpAddressesForConsole"].Value; }
            set { InternalProperties[PREFIX + "IpAddressesForConsole"].Value = value; }
        }

        public List<string> IpAddresses
        {
            get { return (List<string>)InternalProperties[PREFIX + "IpAddresses"].Value; }
            set { InternalProperties[PREFIX + "IpAddresses"].Value = value; }
        }

        public List<IPAddress> IpAddressesValid
        {
            get { return (List<IPAddress>)InternalProperties[PREFIX + "IpAddressesValid"].Value; }
            set { InternalProperties[PREFIX + "IpAddressesValid"].Value = value; }
        }

        public string ProductVersion
        {
            get { return (string)InternalProperties[PREFIX + "ProductVersion"].Value; }
            set { InternalProperties[PREFIX + "ProductVersion"].Value = value; }
        }

        public string ProductName
        {
            get { return (string)InternalProperties[PREFIX + "ProductName"].Value; }
            set { InternalProperties[PREFIX + "ProductName"].Value = value; }
        }

        public string ParentVcenterIP
        {
            get { return (string)InternalProperties[PREFIX + "ParentVcenterIP"].Value; }
            set { InternalProperties[PREFIX + "ParentVcenterIP"].Value = value; }
        }

        /// <summary>
        /// Stored as bool?, so a null Value reads back as null, unlike SubItemsAlreadyGenerated,
        /// whose getter unboxes to a plain bool.
        /// </summary>
        public bool? IsESX
        {
            get { return (bool?)InternalProperties[PREFIX + "IsESX"].Value; }
            set { InternalProperties[PREFIX + "IsESX"].Value = value; }
        }

        public bool SubItemsAlreadyGenerated
        {
            get { return (bool)InternalProperties[PREFIX + "SubItemsAlreadyGenerated"].Value; }
            set { InternalProperties[PREFIX + "SubItemsAlreadyGenerated"].Value = value; }
        }

        /// <summary>
        /// Holds the serializable VMwareVCenterInfo object as a single property value rather than
        /// spreading its fields over separate keys.
        /// </summary>
        public VMwareVCenterInfo VCenterInfo
        {
            get { return (VMwareVCenterInfo)InternalProperties[PREFIX + "VCenterInfo"].Value; }
            set { InternalProperties[PREFIX + "VCenterInfo"].Value = value; }
        }
    }
}
