/*
 * Holds two parallel sets of SNMP node details. F5NodeDetailsResult repeats every field of
 * NodeDetailsResult and adds product name, version, build, edition and platform fields, but it
 * derives from PollerResultBase directly, so it cannot be used where a NodeDetailsResult is
 * expected. Both constructors set every string to null, SysServices to zero and MAC to an empty
 * array.
 */
using System;
using System.Runtime.Serialization;

using ValteMex.Orion.Pollers.Framework;

namespace ValteMex.Orion.Core.Pollers.Node.Results
{
	[Serializable]
	[DataContract(
		Name = "F5NodeDetailsPollerResult",
		Namespace = "http://schemas.valtemex.com/2008/Orion")]
	public class F5NodeDetailsResult : PollerResultBase
	{
		[DataMember]
		public string VendorOID { get; set; }

		[DataMember]
		public string Contact { get; set; }

		[DataMember]
		public string Location { get; set; }

		[DataMember]
		public string Description { get; set; }

		[DataMember]
		public string SysName { get; set; }

		[DataMember]
		public int SysServices { get; set; }

		[DataMember]
		public string ProductName { get; set; }

		[DataMember]
		public string ProductVersion { get; set; }

		[DataMember]
		public string ProductBuild { get; set; }

		[DataMember]
		public string ProductEdition { get; set; }

		[DataMember]
		public string PlatformInfoMarketingName { get; set; }

		[DataMember]
		public String[] MAC { get; set; }

		public F5NodeDetailsResult()
		{
			VendorOID = null;
			Contact = null;
			Location = null;
			Description = null;
			SysName = null;
			// An empty array rather than null lets a fresh result report no MACs without a null
			// check.
			MAC = new String[0];
			SysServices = 0;
			ProductName = null;
			ProductVersion = null;
			ProductBuild = null;
			ProductEdition = null;
			PlatformInfoMarketingName = null;
		}

		public bool HasMACs()
		{
			// MAC is a settable property that can be replaced with null after construction, so
			// both null and a zero-length array count as having no MACs.
			return MAC != null && MAC.Length != 0;
		}
	}


	[Serializable]
	[DataContract(
		Name = "NodeDetailsPollerResult",
		Namespace = "http://schemas.valtemex.com/2008/Orion")]
	public class NodeDetailsResult : PollerResultBase
	{
		[DataMember]
		public string VendorOID { get; set; }

		[DataMember]
		public string Contact { get; set; }

		[DataMember]
		public string Location { get; set; }

		[DataMember]
		public string Description { get; set; }

		[DataMember]
		public string SysName { get; set; }

		[DataMember]
		public int SysServices { get; set; }

		[DataMember]
		public String[] MAC { get; set; }

		public NodeDetailsResult()
		{
			VendorOID = null;
			Contact = null;
			Location = null;
			Description = null;
			SysName = null;
			MAC = new String[0];
			SysServices = 0;
		}

		public bool HasMACs()
		{
			return MAC != null && MAC.Length != 0;
		}
	}
}
