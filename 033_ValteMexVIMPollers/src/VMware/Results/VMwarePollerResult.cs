/*
 * Turns one VMware inventory poll into data contract models. The main constructor groups the job
 * buffer's raw objects by ClassName and hands each managed-object class to
 * VMwareResultHelper.ProceedVMwObject with a private typed list. It then maps those lists into
 * VCenter, DataCenter, Cluster, ResourcePool, Host and VirtualMachine models. The private VMw
 * lists are shared state: the mapping methods look up parents, hosts, pools, folders, datastores
 * and virtual machines in them by managed object ID, so all of them must be prepared before any
 * model is built. When the poll is for extensions only, the constructor stops after grouping.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using ValteMex.Logging;
using ValteMex.Orion.Pollers.Framework;
using ValteMex.VIM.Common;
using ValteMex.VIM.Common.Helpers;
using ValteMex.VIM.Common.Models;
using ValteMex.VIM.Common.VMWareAPI;
using ValteMex.VIM.Contract;
using ValteMex.VIM.Pollers.VMware.Settings;
using ValteMex.VIM.VMware.Util;
using ValteMex.VIM.VMware.Util.VMwareEntities;
using Vim25Api;
using DataCenter = ValteMex.VIM.Common.Models.DataCenter;
using Host = ValteMex.VIM.Common.Models.Host;
using ResourcePool = ValteMex.VIM.Common.Models.ResourcePool;
using VCenter = ValteMex.VIM.Common.Models.VCenter;
using VirtualMachine = ValteMex.VIM.Common.Models.VirtualMachine;

namespace ValteMex.VIM.Pollers.VMware.Results
{
	/// <summary>
	/// The Name and Namespace fix the contract identity independently of the CLR type name. Because
	/// DataContract is opt-in, only members marked DataMember are serialized; ClassObjects,
	/// HostSystem and the private VMw lists stay local to the process that built the result.
	/// </summary>
	[DataContract(Name = "VMwarePollerResult", Namespace = "http://schemas.valtemex.com/2008/Virtualization")]
	[Serializable]
	public class VMwarePollerResult : PollerResultBase
	{
		/// <summary>
		/// Read once per type from configuration, defaulting to an empty string, and passed to
		/// IPAddressStorage.ChooseBestAddress when a host's primary address is picked from its
		/// preferred candidates.
		/// </summary>
		protected static readonly string IgnoredIpAddrRegex = ConfigSettingHelper.GetString("IgnoredIpAddrRegex", string.Empty);

		#region data contract members

		/// <summary>
		/// Gets or sets NodeID
		/// </summary>
		[DataMember]
		public int NodeId { get; set; }

		/// <summary>
		/// Gets or sets InfrastructureType
		/// </summary>
		[DataMember]
		public InfrastructureType InfrastructureType { get; set;  }

		/// <summary>
		/// Gets or sets RetrieveTime
		/// </summary>
		[DataMember]
		public DateTime RetrieveTime { get; set; }

		/// <summary>
		/// Gets or sets ManagedEntities
		/// </summary>
		[DataMember]
        public List<string> ManagedEntities { get; set; }

	    /// <summary>
		/// Gets or sets UseManagedEntities
		/// </summary>
		[DataMember]
        public bool UseManagedEntities { get; set; }

		/// <summary>
		/// Gets or sets JobState
		/// </summary>
		[DataMember]
		public VMwareJobState JobState { get; set; }

		/// <summary>
		/// Gets or sets JobErrorMessage
		/// </summary>
		[DataMember]
		public string JobErrorMessage { get; set; }

		/// <summary>
		/// Gets or sets PollingTask
		/// </summary>
		[DataMember]
		public PollingTask PollingTask
		{
			get; set;
		}
		#endregion

		#region processed objects

		/// <summary>
		/// Raw buffer objects keyed by their ClassName, filled by the main constructor even for
		/// extension-only polls; each list keeps the buffer's order, so with three HostSystem
		/// objects in the buffer the "HostSystem" key holds those three in the order they arrived.
		/// </summary>
		[XmlIgnore]
        internal Dictionary<string, List<VMwareObject>> ClassObjects
		{
			get; set;
		}

        /// <summary>
        /// Convenience view for single-host polls, computed on each read and not serialized.
        /// </summary>
        [XmlIgnore]
        public Host HostSystem 
        {
            get
            {
                // Only an exact count of one yields a host; an empty list, a null list or two or
                // more hosts all give null, so callers cannot tell those cases apart from this
                // property alone.
                if (HostSystems != null && HostSystems.Count == 1)
                {
                    return HostSystems[0];
                }
                else
                {
                    return null;
                }
            }
        }

	    /// <summary>
	    /// Shared by all instances; used for warnings about missing VM, cluster and host-parent
	    /// data and for the debug dump.
	    /// </summary>
	    private static readonly Log log = new Log();

        #region results

        [DataMember]
		public VCenter VCenter { get; set; }

		[DataMember]
		public List<DataCenter> DataCenters { get; set; }

		[DataMember]
		public List<Cluster> Clusters { get; set; }

		[DataMember]
		public List<ResourcePool> ResourcePools { get; set; }

		[DataMember]
		public List<Host> HostSystems { get; set; }

		[DataMember]
		public List<VirtualMachine> VirtualMachines { get; set; }

		[DataMember]
		public List<DataStore> DataStores { get; set; }

	    /// <summary>
	    /// Set straight from the constructor argument, so a result built from VMwarePollerSettings
	    /// ends up with null here, because that constructor passes null for extensionResults.
	    /// </summary>
	    [DataMember]
	    public List<VmwarePollingExtensionResult> ExtensionResults { get; set; }

	    [DataMember]
		public List<Lun> Luns { get; set; }

        [DataMember]
		public List<Nas> NasShares { get; set; }

        /// <summary>
        /// True if the settings contained only extensions.
        /// </summary>
        [DataMember]
        public bool IsForExtensionsOnly { get; set; }
        #endregion

        #endregion

        #region Constructor
        /// <summary>
        /// Starts every result list empty, so a result built only from node details, or one that
        /// returns early for extensions, still exposes empty collections rather than null;
        /// DataStores, Luns and NasShares are not filled anywhere else in this class.
        /// </summary>
        public VMwarePollerResult()
		{
			DataCenters = new List<DataCenter>();
			Clusters = new List<Cluster>();
			ResourcePools = new List<ResourcePool>();
			HostSystems = new List<Host>();
			VirtualMachines = new List<VirtualMachine>();
		    ExtensionResults = new List<VmwarePollingExtensionResult>();
			DataStores = new List<DataStore>();
            NasShares = new List<Nas>();
			Luns = new List<Lun>();
			// The three-argument constructor overwrites this right after chaining here.
			PollingTask = null;
		}

		/// <summary>
		/// Builds an empty result tied to a node and infrastructure type, with no polled inventory;
		/// RetrieveTime and ManagedEntities keep their defaults.
		/// </summary>
		public VMwarePollerResult(int nodeId, InfrastructureType infrastructureType, PollingTask pollingTask)
			: this()
		{
			NodeId = nodeId;
			InfrastructureType = infrastructureType;
			PollingTask = pollingTask;
		}

		/// <summary>
		/// Takes node ID, infrastructure type, polling task and the extensions-only flag from the
		/// settings, and passes null as the extension results.
		/// </summary>
		public VMwarePollerResult(VMwarePollerSettings settings, VMwareJobBuffer buffer, VMwServiceInstanceInfo instanceInfo)
            : this(settings.NodeId, settings.InfrastructureType, buffer, instanceInfo, null, settings.PollingTask, settings.IsForExtensionsOnly)
		{
		}

        /// <summary>
        /// Runs the parameterless and node constructors first, then copies buffer metadata, groups
        /// raw objects, and unless isForExtensionsOnly is set, fills the private VMw lists and
        /// derives every model list from them.
        /// </summary>
        public VMwarePollerResult(int nodeId, InfrastructureType infrastructureType, 
            VMwareJobBuffer buffer, VMwServiceInstanceInfo instanceInfo,
            List<VmwarePollingExtensionResult> extensionResults, PollingTask pollingTask, bool isForExtensionsOnly)
            : this(nodeId, infrastructureType, pollingTask)
		{
            IsForExtensionsOnly = isForExtensionsOnly;
            // The buffer's retrieve time and managed-entity filter are carried over unchanged, so
            // consumers see when the poll data was taken rather than when this object was built.
            RetrieveTime = buffer.RetrieveTime;
		    ManagedEntities = buffer.ManagedEntities;
		    UseManagedEntities = buffer.UseManagedEntities;
		    ServiceInstanceInfo = instanceInfo;
		    // Replaces the empty list created by the parameterless constructor with whatever was
		    // passed in, including null.
		    ExtensionResults = extensionResults;
			// Groups every buffer object by ClassName; a name seen for the first time gets a fresh
			// list, and later objects of that class are appended to it.
			var dictionary = new Dictionary<string, List<VMwareObject>>();
			foreach (VMwareObject obj in buffer.Objects)
			{    
				if (!dictionary.ContainsKey(obj.ClassName))
				{
					 dictionary[obj.ClassName] = new List<VMwareObject>();
				}
				dictionary[obj.ClassName].Add(obj);
			}
			ClassObjects = dictionary;

			// If this poller instance is to solely execute any extensions then there 
			// is no returning data so return now.
			if (isForExtensionsOnly) { return; }

			// Each call receives the grouped objects and the managed-object class name, together
			// with one private list, which the mapping below relies on having been filled. Hosts,
			// resource pools, clusters, folders, compute resources, VMs and datastores are all
			// consulted during mapping, so all eight calls must precede the Generate calls.
			VMwareResultHelper.ProceedVMwObject<VMwDatacenter>("Datacenter", dictionary, VMwDataCenters);
			VMwareResultHelper.ProceedVMwObject<VMwCluster>("ClusterComputeResource", dictionary, VMwClusters);
			VMwareResultHelper.ProceedVMwObject<VMwResourcePool>("ResourcePool", dictionary, VMwResourcePools);
			VMwareResultHelper.ProceedVMwObject<VMwFolder>("Folder", dictionary, VMwFolders);
			VMwareResultHelper.ProceedVMwObject<VMwComputeResource>("ComputeResource", dictionary, VMwComputeResources);
			VMwareResultHelper.ProceedVMwObject<VMwHostSystem>("HostSystem", dictionary, VMwHostSystems);
			VMwareResultHelper.ProceedVMwObject<VMwVirtualMachine>("VirtualMachine", dictionary, VMwVirtualMachines);
			VMwareResultHelper.ProceedVMwObject<VMwDatastore>("Datastore", dictionary, VMwDatastores);

			// The vCenter model comes from ServiceInstanceInfo, which must already hold
			// instanceInfo; the other models are generated one class at a time from the lists
			// prepared above.
			VCenter = GenerateVCenterModel();
			DataCenters = GenerateModels<VMwDatacenter, DataCenter>(VMwDataCenters);
			Clusters = GenerateModels<VMwCluster, Cluster>(VMwClusters);
			ResourcePools = GenerateModels<VMwResourcePool, ResourcePool>(VMwResourcePools);
			HostSystems = GenerateModels<VMwHostSystem, Host>(VMwHostSystems);
			VirtualMachines = GenerateModels<VMwVirtualMachine, VirtualMachine>(VMwVirtualMachines);

		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Builds the single vCenter model from the service instance details rather than from a
		/// buffer object.
		/// </summary>
		private VCenter GenerateVCenterModel()
		{
			VCenter vCenter = new VCenter();
			MapVCenterProperties(ServiceInstanceInfo, vCenter);
			return vCenter;
		}

		/// <summary>
		/// Pre-sizes the output to the entity count and maps entities in order, so the model list
		/// lines up one-to-one with its source list; an empty source gives an empty model list.
		/// </summary>
		private List<TModel> GenerateModels<TEntity, TModel>(List<TEntity> entities)
			where TEntity : IVMwManagedObject, new()
			where TModel : new()
		{
			List<TModel> list = new List<TModel>(entities.Count);
			foreach (TEntity entity in entities)
			{
				list.Add(GetModelFromEntity<TModel, TEntity>(entity));
			}
			return list;
		}

		/// <summary>
		/// Chooses the mapping by the runtime type of the new model, casting the entity with "as".
		/// A model type with no matching branch comes back with only its default constructor
		/// values.
		/// </summary>
		private TModel GetModelFromEntity<TModel, TEntity>(TEntity entity)
			where TModel : new()
		{
			TModel model = new TModel();
			Type t = model.GetType();
			if (t == typeof(DataCenter))
			{
				MapDataCenterProperties(entity as VMwDatacenter, model as DataCenter);
			}
			else if (t == typeof(VCenter))
			{
				// This branch ignores the entity and uses ServiceInstanceInfo, so any entity type
				// yields the same vCenter data.
				MapVCenterProperties(ServiceInstanceInfo, model as VCenter);
			}
			else if (t == typeof(VirtualMachine))
			{
				MapVirtualMachineProperties(entity as VMwVirtualMachine, model as VirtualMachine);
			}
			else if (t == typeof(ResourcePool))
			{
				MapResourcePoolProperties(entity as VMwResourcePool, model as ResourcePool);
			}
			else if (t == typeof(Host))
			{
				MapHostProperties(entity as VMwHostSystem, model as Host);
			}
			else if (t == typeof(Cluster))
			{
				MapClusterProperties(entity as VMwCluster, model as Cluster);
			}
			return model;
		}

		/// <summary>
		/// Copies identity and status fields; both statuses are stored as the enum's string form.
		/// </summary>
		private void MapDataCenterProperties(VMwDatacenter vmwDataCenter, DataCenter dataCenter)
		{
			dataCenter.ManagedObjectID = vmwDataCenter.ObjectID;
			dataCenter.Name = vmwDataCenter.Name;
			dataCenter.ConfigStatus = vmwDataCenter.ConfigStatus.ToString();
			dataCenter.OverallStatus = vmwDataCenter.OverallStatus.ToString();
			// The managed status is derived from the overall status string, the same rule used for
			// VMs, hosts, resource pools and clusters.
			dataCenter.ManagedStatus = VimManagedStatusHelper.GetVimManagedStatus(vmwDataCenter.OverallStatus.ToString());
		}

		private void MapVirtualMachineProperties(VMwVirtualMachine vmwVirtualMachine, VirtualMachine virtualMachine)
		{
            virtualMachine.ManagedObjectID = vmwVirtualMachine.ObjectID;
            // An empty or null UUID becomes Guid.Empty instead of failing in the Guid constructor;
            // a non-empty value must still be in a format Guid accepts.
            virtualMachine.UUID = !String.IsNullOrEmpty(vmwVirtualMachine.UUID) ? new Guid(vmwVirtualMachine.UUID) : Guid.Empty;
			virtualMachine.VMConfigFile = vmwVirtualMachine.ConfigFile;
			virtualMachine.DatastoreURLs = new List<DatastoreUrl>();
			if (vmwVirtualMachine.DataStoresUrl != null)
			{
				foreach (var sourcedataStoresUrl in vmwVirtualMachine.DataStoresUrl)
				{
					virtualMachine.DatastoreURLs.Add(new DatastoreUrl(sourcedataStoresUrl.name, sourcedataStoresUrl.url));
				}
			}
			// Both states are built first so the power state can override a stale guest state just
			// below.
			virtualMachine.PowerState = new VirtualMachineState(vmwVirtualMachine.PowerState.ToString());
			virtualMachine.GuestState = new GuestState(vmwVirtualMachine.GuestState);
			// A machine that is off or suspended cannot really be recovering or crashed, so such
			// stale guest states are shown as not running.
			if (virtualMachine.PowerState.StateType == VirtualMachineStateType.Off || virtualMachine.PowerState.StateType == VirtualMachineStateType.Suspended)
			{
				if (virtualMachine.GuestState.StateType == GuestStateType.Recovery || virtualMachine.GuestState.StateType == GuestStateType.Crashed || virtualMachine.GuestState.StateType == GuestStateType.CrashedDumping)
				{
					virtualMachine.GuestState = new GuestState(GuestStateType.NotRunning);
				}
			}
			virtualMachine.IPAddress = vmwVirtualMachine.IPAddress;
			virtualMachine.LogDirectory = vmwVirtualMachine.LogDirectory;
			virtualMachine.CPUShares = vmwVirtualMachine.CpuSharesMhz;
			virtualMachine.MemoryShares = vmwVirtualMachine.HostMemoryUsageMB;
			// Converts megabytes to bytes with a long multiplier, so 4096 MB becomes 4,294,967,296
			// bytes without overflowing int arithmetic.
			virtualMachine.MemoryConfigured = vmwVirtualMachine.MemorySizeMB * 1048576L;
			virtualMachine.GuestVmWareToolsVersion = vmwVirtualMachine.GuestToolsVersion;
			virtualMachine.GuestVmWareToolsStatus = vmwVirtualMachine.GuestToolsStatus.ToString();
			virtualMachine.Name = vmwVirtualMachine.Name;
			virtualMachine.GuestName = vmwVirtualMachine.GuestOS;
			virtualMachine.GuestFamily = vmwVirtualMachine.GuestFamily;
			virtualMachine.GuestDnsName = vmwVirtualMachine.GuestDnsName;
			virtualMachine.NicCount = vmwVirtualMachine.NicCount;
			virtualMachine.VDisksCount = vmwVirtualMachine.VDisksCount;
			virtualMachine.ProcessorCount = vmwVirtualMachine.CpuCount;
			virtualMachine.BootTime = vmwVirtualMachine.BootTime;
			virtualMachine.ConfigStatus = vmwVirtualMachine.ConfigStatus.ToString();
			virtualMachine.OverallStatus = vmwVirtualMachine.OverallStatus.ToString();
			virtualMachine.ManagedStatus = VimManagedStatusHelper.GetVimManagedStatus(vmwVirtualMachine.OverallStatus.ToString());
			virtualMachine.NetworkUsageRate = vmwVirtualMachine.NetworkUsageRate;
			virtualMachine.NetworkTransmitRate = vmwVirtualMachine.NetworkTransmitRate;
			virtualMachine.NetworkReceiveRate = vmwVirtualMachine.NetworkReceiveRate;
			virtualMachine.CpuUsage = vmwVirtualMachine.CpuUsage;
			virtualMachine.CpuUsageMHz = vmwVirtualMachine.CpuUsageMHz;
			virtualMachine.MemoryUsage = vmwVirtualMachine.MemoryUsage;
			// Turns percentage usage into megabytes of configured memory; with 4096 MB configured
			// and an average usage of 25, Avg is 4096 * 25 / 100.0 = 1024 MB.
			virtualMachine.MemoryUsageMB = new MinMaxAvgValue()
			{
				Avg = vmwVirtualMachine.MemorySizeMB * vmwVirtualMachine.MemoryUsage.Avg / 100.0,
				Max = vmwVirtualMachine.MemorySizeMB * vmwVirtualMachine.MemoryUsage.Max / 100.0,
				Min = vmwVirtualMachine.MemorySizeMB * vmwVirtualMachine.MemoryUsage.Min / 100.0
			};
			// The host ID is only set when the referenced host is among this poll's hosts; a
			// reference to a host outside the poll leaves HostManagedID untouched without logging.
			if (vmwVirtualMachine.Host != null)
			{
				VMwHostSystem hostSystem = VMwHostSystems.FirstOrDefault(item => item.ObjectID == vmwVirtualMachine.Host.Value);
				if (hostSystem != null)
				{
					virtualMachine.HostManagedID = hostSystem.ObjectID;
				}
			} 
			else
			{
				log.ErrorFormat("Virtual machine poll returned null Host property for MOID={0}, Name={1}", vmwVirtualMachine.ObjectID, vmwVirtualMachine.Name);
			}
			if (vmwVirtualMachine.ResourcePool != null)
			{
				VMwResourcePool resourcePool = VMwResourcePools.FirstOrDefault(item => item.ObjectID == vmwVirtualMachine.ResourcePool.Value);
				if (resourcePool != null)
				{
					virtualMachine.ResourcePoolManagedID = resourcePool.ObjectID;
				}
			} 
			else
			{
				log.DebugFormat("Virtual machine poll returned null ResourcePool property for MOID={0}, Name={1}", vmwVirtualMachine.ObjectID, vmwVirtualMachine.Name);
			}
			// For each guest NIC, addresses come from ipConfig when it is present, and only NICs
			// without ipConfig fall back to the plain ipAddress array; null entries inside
			// ipConfig are skipped.
			if (vmwVirtualMachine.NetworkInfo != null)
			{
				foreach (GuestNicInfo nic in vmwVirtualMachine.NetworkInfo)
				{
					if (nic.ipConfig != null)
					{
						if (nic.ipConfig.ipAddress != null)
						{
							foreach (NetIpConfigInfoIpAddress address in nic.ipConfig.ipAddress)
							{
								if (address != null)
								{
									virtualMachine.IPAddresses.Add(address.ipAddress);
								}
							}
						}
					}
					else if (nic.ipAddress != null)
					{
						virtualMachine.IPAddresses.AddRange(nic.ipAddress);
					}
				}
			}
			else 
			{
				log.ErrorFormat("Virtual machine poll returned null NetworkInfo property for MOID={0}, Name={1}", vmwVirtualMachine.ObjectID, vmwVirtualMachine.Name);
			}
			// Only virtual Ethernet cards with a non-empty MAC contribute to MACAddresses; all
			// other device types are ignored.
			if (vmwVirtualMachine.Devices != null)
			{
				foreach (var device in vmwVirtualMachine.Devices)
				{
					if (device is VirtualEthernetCard)
					{
						var ethNetworkCard = device as VirtualEthernetCard;
						if (!String.IsNullOrEmpty(ethNetworkCard.macAddress))
						{
							virtualMachine.MACAddresses.Add(ethNetworkCard.macAddress);
						}
					}
				}
			} 
			else
			{
				log.ErrorFormat("Virtual machine poll returned null Devices property for MOID={0}, Name={1}", vmwVirtualMachine.ObjectID, vmwVirtualMachine.Name);
			}
			if (!string.IsNullOrEmpty(vmwVirtualMachine.ConfigFile))
			{
				// A config path such as "[datastore1] vm1/vm1.vmx" splits into "[datastore1" and
				// "vm1/vm1.vmx", and the directory part "vm1" becomes RelativePath. Any other part
				// count, for example a second "] " in the path, only logs at debug level and
				// leaves RelativePath unset.
				string[] parts = vmwVirtualMachine.ConfigFile.Split(new string[] { "] " }, StringSplitOptions.RemoveEmptyEntries);
				if (parts.Length == 2)
				{
					try
					{
						virtualMachine.RelativePath = Path.GetDirectoryName(parts[1]);
					}
					catch (Exception ex)
					{
						log.WarnFormat("Invalid relative path for VM {0}: '{1}'. Ex: {2}", virtualMachine.Name, vmwVirtualMachine.ConfigFile, ex);
					}
				}
				else
				{
					log.DebugFormat("Invalid relative path for VM {0}: '{1}'", virtualMachine.Name, vmwVirtualMachine.ConfigFile);
				}
			}
			else
			{
				log.DebugFormat("Unable to determine relative path for VM {0}", virtualMachine.Name);
			}
			// Each referenced datastore with a unique identifier overwrites the previous one, so
			// with several datastores the last match in reference order wins; a warning is logged
			// only if none matched.
			if (vmwVirtualMachine.DataStore != null)
			{
				foreach (ManagedObjectReference dsReference in vmwVirtualMachine.DataStore)
				{
					VMwDatastore vmwDatastore = VMwDatastores.FirstOrDefault(item => item.ObjectID == dsReference.Value);
					if (vmwDatastore != null && vmwDatastore.UniqueIdentifier != null)
					{
						virtualMachine.DatastoreIdentifier = vmwDatastore.UniqueIdentifier;
					}
				}
				if (virtualMachine.DatastoreIdentifier == null)
				{
					log.WarnFormat("Unable to determine datastore identity attribute for MOID={0}, Name={1}", vmwVirtualMachine.ObjectID, vmwVirtualMachine.Name);
				}
			} 
			else
			{
				log.DebugFormat("Virtual machine poll returned null DataStore property for MOID={0}, Name={1}", vmwVirtualMachine.ObjectID, vmwVirtualMachine.Name);
			}
		}

		/// <summary>
		/// Builds a host model from the raw host and the shared lists. It resolves the parent, then
		/// copies inventory fields, network capacity and addresses, adapter counts, memory and the
		/// VM counts taken from VMwVirtualMachines.
		/// </summary>
		private void MapHostProperties(VMwHostSystem vmwHostSystem, Host host)
		{
			// A datacenter parent sets only DataCenterManagedID; a cluster parent sets
			// ClusterManagedID and then walks the cluster's own ancestry to fill
			// DataCenterManagedID as well. A null parent leaves both unset.
			IVMwManagedObject hostSystemParent = FindHostParent(vmwHostSystem);
			if (hostSystemParent is VMwDatacenter)
			{
				host.DataCenterManagedID = hostSystemParent.ObjectID;
			}
			else if (hostSystemParent is VMwCluster)
			{
				host.ClusterManagedID = hostSystemParent.ObjectID;
				var dataCenter = FindDataCenterForCluster(hostSystemParent as VMwCluster);
				if (dataCenter != null)
				{
					host.DataCenterManagedID = dataCenter.ObjectID;
				}
			}
			host.ManagedObjectID = vmwHostSystem.ObjectID;
			host.VMwareProductName = vmwHostSystem.ProductName;
			host.VMwareProductVersion = vmwHostSystem.ProductVersion;
			host.Platform = VirtualizationPlatform.VMware;
			host.HostName = vmwHostSystem.HostName;
			host.Model = vmwHostSystem.Model;
			host.Vendor = vmwHostSystem.Vendor;
			host.ProcessorType = vmwHostSystem.ProcessorType;
			host.CpuCoreCount = (int)vmwHostSystem.CpuCoreCount;
			host.CpuPkgCount = (int)vmwHostSystem.CpuPkgCount;
			host.CpuMhz = vmwHostSystem.CpuMhz;
			host.NicCount = vmwHostSystem.NICCount;
			// Counts every adapter, including kinds not counted in the Fibre Channel, SCSI or
			// iSCSI totals below.
			host.HbaCount = vmwHostSystem.HostBusAdapters != null ? vmwHostSystem.HostBusAdapters.Length : 0;
			host.MemorySize = vmwHostSystem.MemorySize;
			host.BuildNumber = vmwHostSystem.Build;
			host.BiosSerial = vmwHostSystem.BiosSerial;
			// Joins host and domain when a domain is known, so "esx01" with "lab" becomes
			// "esx01.lab"; with no domain the bare host name is kept.
			host.DNSHostName = string.IsNullOrEmpty(vmwHostSystem.DNSDomainName) ? 
				vmwHostSystem.DNSHostName : 
				string.Format("{0}.{1}", vmwHostSystem.DNSHostName, vmwHostSystem.DNSDomainName);
			host.ConfigStatus = vmwHostSystem.ConfigStatus.ToString();
			host.OverallStatus = vmwHostSystem.OverallStatus.ToString();
			host.ManagedStatus = VimManagedStatusHelper.GetVimManagedStatus(vmwHostSystem.OverallStatus.ToString());
			host.ConnectionState = vmwHostSystem.ConnectionState.ToString();
			host.PowerState = new HostState(vmwHostSystem.PowerState.ToString());
			host.NetworkUsageRate = vmwHostSystem.NetworkUsageRate;
			host.NetworkTransmitRate = vmwHostSystem.NetworkTransmitRate;
			host.NetworkReceiveRate = vmwHostSystem.NetworkReceiveRate;
			// Full-duplex links count twice their speed; a 1000 Mb full-duplex NIC plus a 100 Mb
			// half-duplex NIC give 2000 + 100 = 2100. NICs without link speed add nothing but
			// still contribute their MAC.
			if (vmwHostSystem.Pnic != null && vmwHostSystem.Pnic.Length > 0)
			{
				int nicCapacity = 0;
				foreach (PhysicalNic pNic in vmwHostSystem.Pnic)
				{
					if (pNic.linkSpeed != null)
					{
						nicCapacity += pNic.linkSpeed.duplex ? (pNic.linkSpeed.speedMb * 2) : (pNic.linkSpeed.speedMb);
					}
					if (!string.IsNullOrEmpty(pNic.mac))
					{
						host.MACAddresses.Add(pNic.mac);
					}
				}
				// Scales the megabit total to the kilobit unit of NetworkCapacityKbps, so 2100
				// becomes 2,100,000. Utilization is computed only when the capacity is positive,
				// which avoids dividing by zero for hosts whose links are all down.
				nicCapacity = nicCapacity * 1000;
				if (nicCapacity > 0)
				{
					host.NetworkUtilization.Min = vmwHostSystem.NetworkUsageRate.Min / nicCapacity * 100;
					host.NetworkUtilization.Max = vmwHostSystem.NetworkUsageRate.Max / nicCapacity * 100;
					host.NetworkUtilization.Avg = vmwHostSystem.NetworkUsageRate.Avg / nicCapacity * 100;
				}
				host.NetworkCapacityKbps = nicCapacity;
			}
			// Collects candidate management addresses from which the single primary IPAddress is
			// chosen below.
			var preferredIpAddrList = new List<IPAddressStorage>();
			// When console vnics exist, their addresses alone are both the preferred set and the
			// IPAddresses list, and the ordinary vnics are not read.
			if (vmwHostSystem.ConsoleVnic != null && vmwHostSystem.ConsoleVnic.Length != 0)
			{
				foreach (var vnic in vmwHostSystem.ConsoleVnic)
				{
					preferredIpAddrList.AddRange(GetIpAddressesFromEsxVnic(vnic));
				}
				host.IPAddresses.AddRange(preferredIpAddrList.Select(item => item.IPAddressAsString));
			}
			else if (vmwHostSystem.Vnic != null)
			{
                foreach (var vnic in vmwHostSystem.Vnic)
                {
                    IList<IPAddressStorage> esxVnicIpAddresses = GetIpAddressesFromEsxVnic(vnic);
                    host.IPAddresses.AddRange(esxVnicIpAddresses.Select(item => item.IPAddressAsString));
                    if (esxVnicIpAddresses.Any())
                    {
                        // Addresses of a vnic on a portgroup named "Management Network", in any
                        // letter case, are preferred outright.
                        if (vnic.portgroup.Equals("Management Network", StringComparison.OrdinalIgnoreCase))
                        {
                            preferredIpAddrList.AddRange(esxVnicIpAddresses);
                        }
                        else if (vmwHostSystem.Portgroup != null)
                        {
                            // Otherwise the vnic's port is looked up across the host's portgroups
                            // by key, and its addresses are preferred only if that port's type is
                            // "host" or "systemManagement".
                            var portgroup = vmwHostSystem.Portgroup.FirstOrDefault(pg => pg.port != null && 
								pg.port.Any(p => p.key == vnic.port));
                            if (portgroup != null)
                            {
                                string portType = portgroup.port.First(p => p.key == vnic.port).type;
                                if (portType.Equals("host", StringComparison.OrdinalIgnoreCase) ||
                                    portType.Equals("systemManagement", StringComparison.OrdinalIgnoreCase))
                                {
                                    preferredIpAddrList.AddRange(esxVnicIpAddresses);
                                }
                            }
                        }
                    }
                }
            }
			
			// Chooses a primary address only when none is set yet and at least one preferred
			// candidate exists, letting ChooseBestAddress skip candidates matching the configured
			// regex.
			if (string.IsNullOrEmpty(host.IPAddress) && preferredIpAddrList.Any())
			{
				host.IPAddress = IPAddressStorage.ChooseBestAddress(preferredIpAddrList, IgnoredIpAddrRegex).IPAddressAsString;
			}

			// The same address reported by several vnics appears only once after this.
			host.IPAddresses = host.IPAddresses.Distinct().ToList();

			// Counters are reset before counting, so the result depends only on this poll's
			// adapters.
			host.HbaFcCount = 0;
			host.HbaScsiCount = 0;
			host.HbaIscsiCount = 0;
			if (vmwHostSystem.HostBusAdapters != null)
			{
				foreach (HostHostBusAdapter hba in vmwHostSystem.HostBusAdapters)
				{
					if (hba is HostFibreChannelHba)
					{
						host.HbaFcCount = host.HbaFcCount + 1;
					}
					else if (hba is HostParallelScsiHba)
					{
						host.HbaScsiCount = host.HbaScsiCount + 1;
					}
					else if (hba is HostInternetScsiHba)
					{
						host.HbaIscsiCount = host.HbaIscsiCount + 1;
					}
				}
			}
			host.CpuLoad = vmwHostSystem.CpuLoad;
			host.CpuUsageMHz = vmwHostSystem.CpuUsageMhz;
			host.MemUsage = vmwHostSystem.MemUsage;
			// Converts a usage percentage of total bytes to megabytes; with 50 and 17,179,869,184
			// bytes, Avg is 50 * 17179869184 / 100 / 1024 / 1024 = 8192. A zero or negative memory
			// size yields all zeros.
			if (vmwHostSystem.MemorySize > 0)
			{
				host.MemUsageMB = new MinMaxAvgValue()
				{
					Avg = host.MemUsage.Avg * vmwHostSystem.MemorySize / 100 / 1024 / 1024,
					Max = host.MemUsage.Max * vmwHostSystem.MemorySize / 100 / 1024 / 1024,
					Min = host.MemUsage.Min * vmwHostSystem.MemorySize / 100 / 1024 / 1024
				};
			}
			else 
			{
				host.MemUsageMB = new MinMaxAvgValue() { Avg = 0.0, Max = 0.0, Min = 0.0 };
			}
			// Counts VMs in this poll whose host reference matches this host's ID; the running
			// count adds the poweredOn condition, and null VMs or VMs without a host reference are
			// excluded from both.
			host.VmCount = (from item in VMwVirtualMachines where item != null && item.Host != null where item.Host.Value == host.ManagedObjectID select item).Count();
			host.VmRunningCount = (from item in VMwVirtualMachines where item != null && item.Host != null where item.Host.Value == host.ManagedObjectID && item.PowerState == VirtualMachinePowerState.poweredOn select item).Count();
			
		}

        /// <summary>
        /// Returns the vnic's IPv4 address, if non-empty, followed by each non-empty IPv6 address,
        /// all parsed with IPAddressStorage.ParseIPAddress; a vnic with neither gives an empty
        /// list.
        /// </summary>
        internal static IList<IPAddressStorage> GetIpAddressesFromEsxVnic(HostVirtualNic vnic)
        {
            var list = new List<IPAddressStorage>();
            if (!string.IsNullOrEmpty(vnic.spec.ip.ipAddress))
            {
                string ip = vnic.spec.ip.ipAddress;
				list.Add(IPAddressStorage.ParseIPAddress(ip));
            }
            if (vnic.spec.ip.ipV6Config != null && vnic.spec.ip.ipV6Config.ipV6Address != null)
            {
                var listV6 = vnic.spec.ip.ipV6Config.ipV6Address
                    .Select(item => item.ipAddress)
                    .Where(item => !string.IsNullOrEmpty(item))
					.Select(item => IPAddressStorage.ParseIPAddress(item));
                list.AddRange(listV6);
            }
            return list;
        }

        /// <summary>
        /// Merges the guest NIC's legacy address array with the ipConfig addresses, in that order,
        /// and parses the non-empty ones; an address listed in both places appears twice.
        /// </summary>
        internal static IList<IPAddressStorage> GetIpAddressesFromGuestVnic(GuestNicInfo guestNic)
        {
            var list = new List<string>();
            if (guestNic.ipAddress != null)
            {
                list.AddRange(guestNic.ipAddress);
            }
            if (guestNic.ipConfig != null && guestNic.ipConfig.ipAddress != null)
            {
                var listIp = guestNic.ipConfig.ipAddress.Select(item => item.ipAddress);
                list.AddRange(listIp);
            }
            return list
				.Where(item => !string.IsNullOrEmpty(item)) // have to remove empty strings first;
				.Select(item => IPAddressStorage.ParseIPAddress(item)).ToList();
        }

		/// <summary>
		/// Copies CPU and memory allocation and usage figures, then links the pool to its parent
		/// pool or owning cluster.
		/// </summary>
		private void MapResourcePoolProperties(VMwResourcePool vmwResourcePool, ResourcePool resourcePool)
		{
			resourcePool.ManagedObjectID =  vmwResourcePool.ObjectID;
			resourcePool.Name = vmwResourcePool.Name;
			resourcePool.CpuMaxUsage = vmwResourcePool.CpuMaxUsage;
			resourcePool.CpuOverallUsage = vmwResourcePool.CpuOverallUsage;
			resourcePool.CpuReservationUsedForVM = vmwResourcePool.CpuReservationUsedForVM;
			resourcePool.CpuReservationUsed = vmwResourcePool.CpuReservationUsed;
			resourcePool.MemMaxUsage = vmwResourcePool.MemMaxUsage;
			resourcePool.MemOverallUsage = vmwResourcePool.MemOverallUsage;
			resourcePool.MemReservationUsedForVM = vmwResourcePool.MemReservationUsedForVM;
			resourcePool.MemReservationUsed = vmwResourcePool.MemReservationUsed;
			resourcePool.LastModifiedTime = vmwResourcePool.LastModifiedTime;
			resourcePool.CpuExpandable = vmwResourcePool.CpuExpandable;
			resourcePool.CpuLimit = vmwResourcePool.CpuLimit;
			resourcePool.CpuReservation = vmwResourcePool.CpuReservation;
			resourcePool.CpuShareLevel = vmwResourcePool.CpuShareLevel.ToString();
			resourcePool.CpuShareCount = vmwResourcePool.CpuShareCount;
			resourcePool.MemExpandable = vmwResourcePool.MemExpandable;
			resourcePool.MemLimit = vmwResourcePool.MemLimit;
			resourcePool.MemReservation = vmwResourcePool.MemReservation;
			resourcePool.MemShareLevel = vmwResourcePool.MemShareLevel.ToString();
			resourcePool.MemShareCount = vmwResourcePool.MemShareCount;
			resourcePool.ConfigStatus = vmwResourcePool.ConfigStatus.ToString();
			resourcePool.OverallStatus = vmwResourcePool.OverallStatus.ToString();
			resourcePool.ManagedStatus = VimManagedStatusHelper.GetVimManagedStatus(vmwResourcePool.OverallStatus.ToString());
			// A root pool without a parent reference keeps both parent IDs unset.
			if (vmwResourcePool.Parent == null)
			{
				return;
			}
			// The parent reference's type string picks which shared list to search; a parent that
			// is not in this poll, or a parent of any other type, leaves the IDs unset.
			switch (vmwResourcePool.Parent.type)
			{
				case "ResourcePool":
					VMwResourcePool pool = VMwResourcePools.FirstOrDefault(rp => rp.ObjectID == vmwResourcePool.Parent.Value);
					if (pool != null)
					{
						resourcePool.ParentResourcePoolManagedID = pool.ObjectID;
					}
					break;
				case "ClusterComputeResource":
					VMwCluster cluster = VMwClusters.FirstOrDefault(c => c.ObjectID == vmwResourcePool.Parent.Value);
					if (cluster != null)
					{
						resourcePool.ClusterManagedId = cluster.ObjectID;
					}
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Maps cluster inventory and DRS/HA settings, converts consumed memory to megabytes, and
		/// derives CPU and memory load as plain averages over the cluster's child hosts.
		/// </summary>
		private void MapClusterProperties(VMwCluster vmwCluster, Cluster cluster)
		{
			var dataCenter = FindDataCenterForCluster(vmwCluster);
			if (dataCenter != null)
			{
				cluster.DataCenterManagedID = dataCenter.ObjectID;
			}
			cluster.ManagedObjectID = vmwCluster.ObjectID;
			cluster.Name = vmwCluster.Name;
			cluster.TotalMemory = vmwCluster.TotalMemory;
			cluster.TotalCPU = vmwCluster.TotalCpu;
			cluster.CpuCoreCount = (int)vmwCluster.CpuCoreCount;
			cluster.CpuThreadCount = (int)vmwCluster.CpuThreadCount;
			// A missing effective CPU or memory value is logged as an error and leaves the model's
			// default in place instead of stopping the mapping.
			if (vmwCluster.EffectiveCpu != null)
				cluster.EffectiveCpu = Convert.ToInt64(vmwCluster.EffectiveCpu.Value);
			else
				log.ErrorFormat("Cluster poll returned null EffectiveCpu property for MOID={0}, Name={1}", vmwCluster.ObjectID, vmwCluster.Name);
			if (vmwCluster.EffectiveMemory != null)
				cluster.EffectiveMemory = Convert.ToInt64(vmwCluster.EffectiveMemory.Value);
			else 
				log.ErrorFormat("Cluster poll returned null EffectiveMemory property for MOID={0}, Name={1}", vmwCluster.ObjectID, vmwCluster.Name);
			cluster.DrsBehaviour = vmwCluster.DrsBehaviour.ToString();
			cluster.DrsStatus = vmwCluster.DrsSatus;
			cluster.DrsVmotionRate = vmwCluster.DrsVmotionRate;
			cluster.HaAdmissionControlStatus = vmwCluster.HaAdmissionControlStatus;
			cluster.HaStatus = vmwCluster.HaStatus;
			cluster.HaFailoverLevel = vmwCluster.HaFailoverLevel;
			cluster.ConfigStatus = vmwCluster.ConfigStatus.ToString();
			cluster.OverallStatus = vmwCluster.OverallStatus.ToString();
			cluster.ManagedStatus = VimManagedStatusHelper.GetVimManagedStatus(vmwCluster.OverallStatus.ToString());
			cluster.CpuUsageMHz = vmwCluster.CpuUsageMhz;
			// Converts kilobytes to megabytes, so 2,097,152 KB becomes 2048 MB.
			cluster.MemUsageMB.Min = vmwCluster.MemConsumedKB.Min / 1024;
			cluster.MemUsageMB.Max = vmwCluster.MemConsumedKB.Max / 1024;
			cluster.MemUsageMB.Avg = vmwCluster.MemConsumedKB.Avg / 1024;
			// If cluster has hosts, calculate cluster usage from the host usage, else leave zero values.
			List<VMwHostSystem> hostSystems = VMwHostSystems.Where(v => v.Parent.Value == cluster.ManagedObjectID).ToList();
			// Averages are unweighted across hosts; two hosts with average CPU load 40 and 60 give
			// an Avg of 50, regardless of host size.
			if (hostSystems.Any())
			{
				cluster.CpuLoad = new MinMaxAvgValue()
				{
					Min = hostSystems.Sum(host => host.CpuLoad.Min) / hostSystems.Count,
					Max = hostSystems.Sum(host => host.CpuLoad.Max) / hostSystems.Count,
					Avg = hostSystems.Sum(host => host.CpuLoad.Avg) / hostSystems.Count
				};

				cluster.MemUsage = new MinMaxAvgValue()
				{
					Min = hostSystems.Sum(host => host.MemUsage.Min) / hostSystems.Count,
					Max = hostSystems.Sum(host => host.MemUsage.Max) / hostSystems.Count,
					Avg = hostSystems.Sum(host => host.MemUsage.Avg) / hostSystems.Count
				};
			}
			else
			{
				// With no child hosts, the loads are fresh default values rather than leftovers.
				cluster.CpuLoad = new MinMaxAvgValue();
				cluster.MemUsage = new MinMaxAvgValue();
			}
		}

		/// <summary>
		/// Static because it reads only its arguments; the product name is filled from the same
		/// instance name as Name.
		/// </summary>
		private static void MapVCenterProperties(VMwServiceInstanceInfo vmwServiceInstanceInfo, VCenter vCenter)
		{
			vCenter.Name = vmwServiceInstanceInfo.Name;
			vCenter.BuildNumber = vmwServiceInstanceInfo.Build;
			vCenter.VMwareProductName = vmwServiceInstanceInfo.Name;
			vCenter.VMwareProductVersion = vmwServiceInstanceInfo.Version;
		}

		/// <summary>
		/// Climbs parent references through folders until a datacenter is found; if a parent is
		/// neither a known datacenter nor a known folder, or the chain ends, it returns null.
		/// </summary>
		private VMwDatacenter FindDataCenterForCluster(VMwCluster cluster)
		{
			ManagedObjectReference parent = cluster.Parent;
			while (parent != null)
			{
				VMwDatacenter vmwDatacenter = VMwDataCenters.FirstOrDefault(item => item.ObjectID == parent.Value);
				if (vmwDatacenter != null)
				{
					return vmwDatacenter;
				}
				VMwFolder vmwFolder = VMwFolders.FirstOrDefault(item => item.ObjectID == parent.Value);
				if (vmwFolder != null)
				{
					parent = vmwFolder.Parent;
				}
				else
				{
					break;
				}
			}
			return null;
		}

		/// <summary>
		/// Walks up from the host, returning the first datacenter or cluster reached and passing
		/// through folders and compute resources, so a host under a standalone compute resource
		/// resolves to the datacenter above it.
		/// </summary>
		private IVMwManagedObject FindHostParent(VMwHostSystem host)
		{
			ManagedObjectReference parent = host.Parent;
			while (parent != null)
			{
				VMwDatacenter vmwDatacenter = VMwDataCenters.FirstOrDefault(item => item.ObjectID == parent.Value);
				if (vmwDatacenter != null)
				{
					return vmwDatacenter;
				}
				VMwCluster vmwCluster = VMwClusters.FirstOrDefault(item => item.ObjectID == parent.Value);
				if (vmwCluster != null)
				{
					return vmwCluster;
				}
				VMwFolder vmwFolder = VMwFolders.FirstOrDefault(item => item.ObjectID == parent.Value);
				if (vmwFolder != null)
				{
					parent = vmwFolder.Parent;
					continue;
				}
				VMwComputeResource vmwComputeResource = VMwComputeResources.FirstOrDefault(item => item.ObjectID == parent.Value);
				if (vmwComputeResource != null)
				{
					parent = vmwComputeResource.Parent;
					continue;
				}
				// Reached when a parent is none of the known kinds; the walk stops and the host
				// gets no parent.
				log.WarnFormat("FindHostParent: cycling for host: {0}", host.ObjectID);
				break;
			}
			return null;
		}
	
		/// <summary>
		/// Writes every public property of the object to the debug log inside a block named after
		/// its type; list-valued properties are written one item per line.
		/// </summary>
		private void DumpObject(object obj)
		{
			Type type = obj.GetType();
			using (log.Block(type.FullName))
			{
				var propertyInfoItems = type.GetProperties();
				foreach (var propertyInfoItem in propertyInfoItems)
				{
					object propertyData = propertyInfoItem.GetValue(obj, null);
					if (propertyData is System.Collections.IList)
					{
						log.DebugFormat("  {0}: ", propertyInfoItem.Name);
						foreach (object item in propertyData as System.Collections.IList)
						{
							log.DebugFormat("    {0}", item);
						}
					}
					else
					{
						log.DebugFormat("  {0}: {1}", propertyInfoItem.Name, propertyInfoItem.GetValue(obj, null));
					}
				}
			}
		}

		#endregion

		#region VMware entities
		/// <summary>
		/// Private working state filled during construction and read by the mapping methods; none
		/// of it is a data member, so it is absent from a deserialized copy.
		/// </summary>
		private VMwServiceInstanceInfo ServiceInstanceInfo = new VMwServiceInstanceInfo();
		private List<VMwDatacenter> VMwDataCenters = new List<VMwDatacenter>();
		private List<VMwCluster> VMwClusters = new List<VMwCluster>();
		private List<VMwResourcePool> VMwResourcePools = new List<VMwResourcePool>();
		private List<VMwFolder> VMwFolders = new List<VMwFolder>();
		private List<VMwComputeResource> VMwComputeResources = new List<VMwComputeResource>();
		private List<VMwHostSystem> VMwHostSystems = new List<VMwHostSystem>();
		private List<VMwVirtualMachine> VMwVirtualMachines = new List<VMwVirtualMachine>();
		private List<VMwDatastore> VMwDatastores = new List<VMwDatastore>();
		#endregion
	}
}
