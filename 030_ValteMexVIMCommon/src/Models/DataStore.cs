/*
 * Describes a data store's identity, capacity, I/O and latency statistics, depletion date and disk
 * files as a serializable contract. UsedSpace and SpaceUsage are not data members. They are
 * recomputed from Capacity and FreeSpace on each read, so they are never serialized and always
 * follow the current values. The statistics objects and the disk file list start as fresh
 * instances.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ValteMex.Orion.Core.Common.Models;

namespace ValteMex.VIM.Common.Models
{
	[DataContract(Namespace = Constants.DataContractNamespace)]
	[Serializable]
	public class DataStore : IGetIdentifier<int>
	{
		[DataMember]
		public int ID { get; set; }
		
		[DataMember]
		public string ManagedObjectID { get; set; }

		[DataMember]
		public string DataStoreIdentifier { get; set; }

		[DataMember]
		public string Name { get; set; }

		[DataMember]
		public string Type { get; set; }

		[DataMember]
		public string URL { get; set; }

		[DataMember]
		public bool? Accessible { get; set; }

        [DataMember]
        public VimManagedStatus ManagedStatus { get; set; }

        [DataMember]
        public long? Capacity { get; set; }

        [DataMember]
        public long? FreeSpace { get; set; }
        
		/// <summary>
		/// Returns null unless both inputs are known. For example, Capacity 500 and FreeSpace 200
		/// give 300. The difference is not clamped, so a FreeSpace above Capacity yields a negative
		/// value.
		/// </summary>
		public long? UsedSpace
		{
			get
			{
				if (this.Capacity.HasValue && this.FreeSpace.HasValue)
				{
					return this.Capacity - this.FreeSpace;
				}
				else
				{
					return null;
				}
			}
		}

		[DataMember]
		public long? ProvisionedSpace { get; set; }
        
		/// <summary>
		/// Gives used space as a percentage of capacity: Capacity 500 and FreeSpace 200 give 300 /
		/// 500 * 100 = 60.0. A zero capacity returns null instead of dividing. The subtraction
		/// happens in long before the conversion to double.
		/// </summary>
		public double? SpaceUsage
		{
			get
			{
				if (this.Capacity.HasValue && this.Capacity != 0 && this.FreeSpace.HasValue)
				{
					double usedSpace = (this.Capacity - this.FreeSpace).Value;
					return (usedSpace / this.Capacity.Value) * 100;
				}
				else
				{
					return null;
				}
			}
		}

		[DataMember]
		public int? ClusterCount { get; set; }

		/// <summary>
		/// Serialized under the contract name "IsLocal", so the wire name differs from the property
		/// name.
		/// </summary>
		[DataMember(Name = "IsLocal")]
		public bool? Local { get; set; }

		private MinMaxAvgValue iopsTotal = new MinMaxAvgValue();
		[DataMember]
		public MinMaxAvgValue IOPSTotal
		{
			get { return this.iopsTotal; }
			set { this.iopsTotal = value; }
		}

		private MinMaxAvgValue iopsRead = new MinMaxAvgValue();
		[DataMember]
		public MinMaxAvgValue IOPSRead
		{
			get { return this.iopsRead; }
			set { this.iopsRead = value; }
		}

		private MinMaxAvgValue iopsWrite = new MinMaxAvgValue();
		[DataMember]
		public MinMaxAvgValue IOPSWrite
		{
			get { return this.iopsWrite; }
			set { this.iopsWrite = value; }
		}

		private MinMaxAvgValue latencyTotal = new MinMaxAvgValue();
		[DataMember]
		public MinMaxAvgValue LatencyTotal
		{
			get { return this.latencyTotal; }
			set { this.latencyTotal = value; }
		}

		private MinMaxAvgValue latencyRead = new MinMaxAvgValue();
		[DataMember]
		public MinMaxAvgValue LatencyRead
		{
			get { return this.latencyRead; }
			set { this.latencyRead = value; }
		}

		private MinMaxAvgValue latencyWrite = new MinMaxAvgValue();
		[DataMember]
		public MinMaxAvgValue LatencyWrite
		{
			get { return this.latencyWrite; }
			set { this.latencyWrite = value; }
		}

		[DataMember]
		public DateTime? DepletionDate { get; set; }

		[DataMember]
		public VirtualizationPlatform Platform { get; set; }

		private List<DiskFile> diskFiles = new List<DiskFile>();
		[DataMember]
		public List<DiskFile> DiskFiles
		{
			get { return this.diskFiles; }

			set { this.diskFiles = value; }
		}
	}
}
