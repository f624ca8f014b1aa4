/*
 * Holds the inventory, configuration, status and current performance picture of one virtualization
 * host as a data contract. Identity comes from ID plus a managed object ID. Collections and most
 * MinMaxAvgValue metrics start as empty instances from field initializers, and the constructor
 * adds an empty HostState, so code building a Host can fill them directly. DBPowerState turns
 * PowerState into a stored string and falls back to the unknown constant from
 * ConnectionStateTypes.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ValteMex.Orion.Core.Common.Models;
using ValteMex.VIM.Common.Enums;

namespace ValteMex.VIM.Common.Models
{
	[Serializable]
	[DataContract(Name = "Host", Namespace = "http://schemas.valtemex.example/2008/Virtualization")]
	public class Host : IVMwareNode, IManagedObject, IGetIdentifier<int>
	{
		/// <summary>
		/// PowerState gets a fresh HostState here. DBPowerState still guards against null because
		/// the setter can clear it, and deserialization skips this constructor.
		/// </summary>
		public Host()
		{
			PowerState = new HostState();
		}

		/// <summary>
		/// ID has no DataMember attribute, so data-contract serialization neither writes nor reads
		/// it.
		/// </summary>
		public int ID { get; set; }

		/// <summary>
		/// Data center and cluster are each referenced two ways, by a nullable database ID and by a
		/// managed ID string. Nothing in this class keeps each pair in agreement.
		/// </summary>
		[DataMember]
		public int? DataCenterID { get; set; }

		[DataMember]
		public string DataCenterManagedID { get; set; }

		[DataMember]
		public int? ClusterID { get; set; }

		[DataMember]
		public string ClusterManagedID { get; set; }

		[DataMember]
		public string ManagedObjectID { get; set; }

		[DataMember]
		public string HostName { get; set; }

		[DataMember]
		public int? NodeID { get; set; }

		[DataMember]
		public string VMwareProductName { get; set; }

		[DataMember]
		public string VMwareProductVersion { get; set; }

		[DataMember]
		public long? ServiceURIID { get; set; }

		[DataMember]
		public long? CredentialID { get; set; }

		[DataMember]
		public HostStatus HostStatus { get; set; }

		[DataMember]
		public HostPollingMethod PollingMethod { get; set; }

		[DataMember]
		public string Model { get; set; }

		[DataMember]
		public string Vendor { get; set; }

		[DataMember]
		public string ProcessorType { get; set; }

		/// <summary>
		/// CpuMhz and MemorySize are non-nullable, so an unset value serializes as 0 rather than
		/// being absent.
		/// </summary>
		[DataMember]
		public int CpuMhz {get;set;}
		[DataMember]
		public int? CpuCoreCount { get; set; }

		[DataMember]
		public int? CpuPkgCount { get; set; }

		[DataMember]
		public int? NicCount { get; set; }

		[DataMember]
		public int? HbaCount { get; set; }

		[DataMember]
		public int? HbaFcCount { get; set; }

		[DataMember]
		public int? HbaScsiCount { get; set; }

		[DataMember]
		public int? HbaIscsiCount { get; set; }

		[DataMember]
		public long MemorySize {get;set;}

		[DataMember]
		public string BuildNumber { get; set; }

		[DataMember]
		public string BiosSerial { get; set; }

		[DataMember]
		public string DNSHostName { get; set; }

		[DataMember]
		public string IPAddress { get; set; }

		/// <summary>
		/// The list properties expose their backing fields directly, so every caller shares the
		/// same list instance. Assigning replaces the list, null included.
		/// </summary>
		[DataMember]
		public List<string> IPAddresses { get => ipAddresses; set => ipAddresses = value; }

		[DataMember]
		public List<string> MACAddresses { get => macAddresses; set => macAddresses = value; }
		[DataMember]
		public string ConnectionState { get; set; }

		[DataMember]
		public HostState PowerState { get; set; }

		[DataMember]
		public string ConfigStatus { get; set; }

		[DataMember]
		public string OverallStatus { get; set; }

		[DataMember]
		public VimManagedStatus ManagedStatus { get; set; }

		[DataMember]
		public string ManagedStatusMessage { get; set; }

		[DataMember]
		public int VmCount { get; set; }

		[DataMember]
		public int VmRunningCount { get; set; }

		[DataMember]
		public int NetworkCapacityKbps { get; set; }

		[DataMember]
		public MinMaxAvgValue NetworkUtilization { get => networkUtilization;
			set => networkUtilization = value; }
		[DataMember]
		public MinMaxAvgValue NetworkUsageRate { get => networkUsageRate;
			set => networkUsageRate = value; }

		[DataMember]
		public MinMaxAvgValue NetworkTransmitRate { get => networkTransmitRate;
			set => networkTransmitRate = value; }
		[DataMember]
		public MinMaxAvgValue NetworkReceiveRate { get => networkReceiveRate;
			set => networkReceiveRate = value; }
		[DataMember]
		public MinMaxAvgValue CpuLoad { get => cpuLoad; set => cpuLoad = value; }
		[DataMember]
		public MinMaxAvgValue CpuUsageMHz { get => cpuUsageMHz;
			set => cpuUsageMHz = value; }
		[DataMember]
		public MinMaxAvgValue MemUsage { get => memUsage; set => memUsage = value; }
		[DataMember]
		public MinMaxAvgValue MemUsageMB { get => memUsageMB;
			set => memUsageMB = value; }

		[DataMember]
		public long? MemoryGranted { get; set; }

		[DataMember]
		public string TriggeredAlarmDescription { get; set; }

		[DataMember]
		public VirtualizationPlatform Platform { get; set; }

		[DataMember]
		public PollingSource PollingSource { get; set; }

		[DataMember]
		public DateTime? BootTime { get; set; }

		[DataMember]
		public DateTime? DateCreated { get; set; }

		[DataMember]
		public MinMaxAvgValue TotalLatency { get => totalLatency; set => totalLatency = value; }
		[DataMember]
		public List<string> DataStoreIdentifiers { get => datastoreIdentifiers; set => datastoreIdentifiers = value; }
		[DataMember]
		public List<StoragePath> StoragePaths { get => storagePaths; set => storagePaths = value; }
		[DataMember]
		public List<string> LunIdentifiers { get => lunIdentifiers; set => lunIdentifiers = value; }
		[DataMember]
		public List<string> NasIdentifiers { get => nasIdentifiers; set => nasIdentifiers = value; }

		[DataMember]
		public PollStatus PollStatus { get; set; } 

		/// <summary>
		/// Delegates to HostState.GetDatabaseValue when a state is present and otherwise yields
		/// "unknown".
		/// </summary>
		public string DBPowerState => PowerState != null ? PowerState.GetDatabaseValue() : ConnectionStateTypes.Unknown;
		/// <summary>
		/// Holds string values for connection and power states. Only Unknown is referenced in this
		/// class.
		/// </summary>
		public class ConnectionStateTypes
		{
			public const string Unknown = "unknown";
			public const string Connected = "connected";
			public const string Disconnected = "disconnected";
			public const string NotResponding = "notResponding";
			public const string PoweredOn = "poweredOn";
			public const string PoweredOff = "poweredOff";
			public const string Standby = "standby";
		}

		/// <summary>
		/// These four swap and ballooning metrics are auto-properties with no initializer. Unlike
		/// the other metrics, they stay null until assigned.
		/// </summary>
		[DataMember] 
		public MinMaxAvgValue MemSwapIn { get;set; }

		[DataMember]
		public MinMaxAvgValue MemSwapOut { get; set; }

		[DataMember] 
		public MinMaxAvgValue MemBallooning { get; set; }

		[DataMember] 
		public MinMaxAvgValue MemPagesSwapRate { get; set; }

		[DataMember] 
		public bool? InMaintenanceMode { get; set; }
		/// <summary>
		/// These are the backing fields for the list and metric properties above. Their
		/// initializers give each constructed Host its own empty instances. Deserialization skips
		/// the initializers, so there these fields hold only what the data carried.
		/// </summary>
		private List<string> ipAddresses = new List<string>();
		private List<string> macAddresses = new List<string>();
		private MinMaxAvgValue networkUtilization = new MinMaxAvgValue();
		private MinMaxAvgValue networkUsageRate = new MinMaxAvgValue();
		private MinMaxAvgValue networkTransmitRate = new MinMaxAvgValue();
		private MinMaxAvgValue networkReceiveRate = new MinMaxAvgValue();
		private MinMaxAvgValue cpuLoad = new MinMaxAvgValue();
		private MinMaxAvgValue cpuUsageMHz = new MinMaxAvgValue();
		private MinMaxAvgValue memUsage = new MinMaxAvgValue();
		private MinMaxAvgValue memUsageMB = new MinMaxAvgValue();
		private MinMaxAvgValue totalLatency = new MinMaxAvgValue();
		private List<string> datastoreIdentifiers = new List<string>();
		private List<string> lunIdentifiers = new List<string>();
		private List<string> nasIdentifiers = new List<string>();
		private List<StoragePath> storagePaths = new List<StoragePath>();
	}
}
