/*
 * Models a node found by a discovery profile. Its identity fields are fixed at construction, and
 * it also holds descriptive details, interfaces and volumes with their counts, groups, and status
 * flags. The main constructor sets every string and collection to an empty value, so its users
 * need no null checks. The copy constructor copies scalar state but not the interface and volume
 * lists, and GetGroup finds a group by id. DiscoveryNodeStatusCompare adds a flag test for
 * DiscoveryNodeStatus values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using ValteMex.Common.Snmp;
using ValteMex.Common.Utility;
using ValteMex.Orion.Core.Models.Discovery;

namespace ValteMex.Orion.Core.Models.OldDiscoveryModels
{
	[Serializable]
	public class DiscoveryNode
	{
		#region Properties

		[DataMember]
		public int EngineID { get; private set; }

		[DataMember]
		public int NodeID { get; private set; }

		[DataMember]
		public int ProfileID { get; private set; }

		[DataMember]
		public string Name { get; private set; }

		[DataMember]
		public string VendorType { get; set; }

		[DataMember]
		public string MachineType { get; set; }

		[DataMember]
		public string VendorIcon { get; set; }

		[DataMember]
		public string OID { get; set; }

		[DataMember]
		public string IPAddress { get; private set; }

		[DataMember]
		public bool IsSelected { get; set; }

		[DataMember]
		public string SystemDescription { get; set; }

		[DataMember]
		public bool InterfacesVolumesLoaded { get; set; }

		[DataMember]
		public List<DiscoveryInterface> Interfaces { get; private set; }

		[DataMember]
		public List<DiscoveryVolume> Volumes { get; private set; }

		[DataMember]
		public int NewInterfacesCount { get; set; }

		[DataMember]
		public int NewVolumesCount { get; set; }

		[DataMember]
		public int TotalInterfacesCount { get; set; }

		[DataMember]
		public int TotalVolumesCount { get; set; }

		[DataMember]
		public DiscoveryNodeStatus NodeStatus { get; set; }

		[DataMember]
		public DiscoveryNodeStatus InputStatus { get; set; }

		[DataMember]
		public DateTime TimeStamp { get; set; }

		[DataMember]
		public int ManagedNodeId { get; set; }

		[DataMember]
		public List<DiscoveryItemGroup> Groups { get; set; }

		[DataMember]
		public DiscoveryResultBase NodeResult { get; set; }

		#endregion Properties

		#region Constructors

		/// <summary>
		/// The private parameterless constructor leaves every list and NodeResult null.
		/// </summary>
		private DiscoveryNode()
		{
		}

		public DiscoveryNode(int engineID, int profileID, int nodeID, string name, string ipAddress)
		{
			EngineID = engineID;
			NodeID = nodeID;
			ProfileID = profileID;
			Name = name;
			IPAddress = ipAddress;
			VendorIcon = string.Empty;
			VendorType = string.Empty;
			MachineType = string.Empty;
			SystemDescription = string.Empty;
			NodeStatus = DiscoveryNodeStatus.Nothing;
			InputStatus = DiscoveryNodeStatus.Nothing;
			// TimeStamp starts at DateTime.MinValue, and ManagedNodeId at -1 rather than the
			// default 0.
			TimeStamp = DateTime.MinValue;
			NewInterfacesCount = 0;
			NewVolumesCount = 0;
			TotalInterfacesCount = 0;
			TotalVolumesCount = 0;
			ManagedNodeId = -1;
			InterfacesVolumesLoaded = false;
			Interfaces = new List<DiscoveryInterface>();
			Volumes = new List<DiscoveryVolume>();
			Groups = new List<DiscoveryItemGroup>();
			NodeResult = new DiscoveryResultBase();
		}

		/// <summary>
		/// node must not be null. Its Groups must also be non-null, because the List constructor
		/// below throws ArgumentNullException on null.
		/// </summary>
		public DiscoveryNode(DiscoveryNode node)
		{
			EngineID = node.EngineID;
			NodeID = node.NodeID;
			ProfileID = node.ProfileID;
			Name = node.Name;
			VendorType = node.VendorType;
			MachineType = node.MachineType;
			VendorIcon = node.VendorIcon;
			OID = node.OID;
			IPAddress = node.IPAddress;
			IsSelected = node.IsSelected;
			SystemDescription = node.SystemDescription;
			NodeStatus = node.NodeStatus;
			InputStatus = node.InputStatus;
			TimeStamp = node.TimeStamp;
			ManagedNodeId = node.ManagedNodeId;
			NewInterfacesCount = node.NewInterfacesCount;
			NewVolumesCount = node.NewVolumesCount;
			TotalInterfacesCount = node.TotalInterfacesCount;
			TotalVolumesCount = node.TotalVolumesCount;
			InterfacesVolumesLoaded = node.InterfacesVolumesLoaded;

			// Interfaces and Volumes start empty instead of copying node's lists, even though
			// InterfacesVolumesLoaded and the counts are copied.
			Interfaces = new List<DiscoveryInterface>();
			Volumes = new List<DiscoveryVolume>();
			// Groups is a new list holding the same group objects, and NodeResult is shared by
			// reference, so a change to either affects both nodes.
			Groups = new List<DiscoveryItemGroup>(node.Groups);
			NodeResult = node.NodeResult;
		}

		#endregion Constructors

		#region Methods

		public DiscoveryNode Clone()
		{
			// Delegates to ObjectHelper.CreateClone and casts the object it returns to
			// DiscoveryNode.
			return (DiscoveryNode)ObjectHelper.CreateClone(this);
		}

		public override string ToString()
		{
			return string.Format("NodeId={0}", NodeID);
		}

		public DiscoveryItemGroup GetGroup(Guid id)
		{
			// First throws InvalidOperationException when no group has the id, and
			// ArgumentNullException when Groups is null.
			return Groups.First(n => n.GroupID == id);
		}

		#endregion Methods
	}

	public static class DiscoveryNodeStatusCompare
	{
		public static bool Contains(this DiscoveryNodeStatus status, DiscoveryNodeStatus condition)
		{
			// Every bit of condition must be set in status. With status A|B, condition A gives
			// true and condition A|C gives false; a condition with no bits set always gives true.
			return (status & condition) == condition;
		}
	}
}
