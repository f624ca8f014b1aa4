/*
 * Defines a serializable storage-sample record. DataStoreStatistic holds space figures and six
 * min/max/avg IO and latency metrics for one data store at one instant. DataStoreStatisticKey
 * pairs the store ID with the sample time to identify that record. The constructor builds the key,
 * and the DataStoreId and SampleTime shortcuts read back through it.
 */
using System;
using System.Runtime.Serialization;

namespace ValteMex.VIM.Common.Models
{
	[Serializable]
	[DataContract(Name = "DataStoreStatisticKey", Namespace = "http://schemas.valtemex.example/2008/Virtualization")]
	public class DataStoreStatisticKey
	{
		[DataMember]
		public int DataStoreId { get; set; }

		[DataMember]
		public DateTime SampleTime { get; set; }

		/// <summary>
		/// Neither class declares a parameterless constructor. DataContractSerializer creates
		/// instances without calling constructors, so deserialized keys take their values from the
		/// data alone.
		/// </summary>
		public DataStoreStatisticKey(int dataStoreId, DateTime sampleTime)
		{
			DataStoreId = dataStoreId;
			SampleTime = sampleTime;
		}
	}

	[Serializable]
	[DataContract(Name = "DataStoreStatistic", Namespace = "http://schemas.valtemex.example/2008/Virtualization")]
	public class DataStoreStatistic
	{
		/// <summary>
		/// Each metric starts as its own empty MinMaxAvgValue so a new sample can be filled without
		/// null checks. DataContractSerializer skips field initializers, so after deserialization
		/// these hold only what the data carried.
		/// </summary>
		private MinMaxAvgValue iopsTotal = new MinMaxAvgValue();
		private MinMaxAvgValue iopsRead = new MinMaxAvgValue();
		private MinMaxAvgValue iopsWrite = new MinMaxAvgValue();
		private MinMaxAvgValue latencyTotal = new MinMaxAvgValue();
		private MinMaxAvgValue latencyRead = new MinMaxAvgValue();
		private MinMaxAvgValue latencyWrite = new MinMaxAvgValue();


		public DataStoreStatistic(int dataStoreId, DateTime sampleTime)
		{
			Id = new DataStoreStatisticKey(dataStoreId, sampleTime);
		}

		[DataMember]
		public DataStoreStatisticKey Id { get; set; }

		[DataMember]
		public long? FreeSpace { get; set; }

		[DataMember]
		public long? ProvisionedSpace { get; set; }

		[DataMember]
		public long? UsedSpace { get; set; }

		[DataMember]
		public double? SpaceUsage { get; set; }

		[DataMember]
		public MinMaxAvgValue IOPSTotal { get => iopsTotal; set => iopsTotal = value; }
		[DataMember]
		public MinMaxAvgValue IOPSRead { get => iopsRead; set => iopsRead = value; }
		[DataMember]
		public MinMaxAvgValue IOPSWrite { get => iopsWrite; set => iopsWrite = value; }
		[DataMember]
		public MinMaxAvgValue LatencyTotal { get => latencyTotal; set => latencyTotal = value; }
		[DataMember]
		public MinMaxAvgValue LatencyRead { get => latencyRead; set => latencyRead = value; }
		[DataMember]
		public MinMaxAvgValue LatencyWrite { get => latencyWrite; set => latencyWrite = value; }

		/// <summary>
		/// Neither shortcut is a data member. Both read through Id and throw if Id has been set to
		/// null.
		/// </summary>
		public int DataStoreId => Id.DataStoreId;
		public DateTime SampleTime => Id.SampleTime;
		
	}
}
