/*
 * Holds one sample of cloud instance performance figures for a virtual machine at a time stamp.
 * The record is identified by a CloudInstanceStatisticsKey that the constructor builds and that ID
 * exposes for IGetIdentifier. VirtualMachineID and TimeStamp read and write through to that key
 * rather than keeping their own copies. Only the key and the DataMember properties are serialized.
 */
using System;
using System.Runtime.Serialization;
using ValteMex.Orion.Core.Common.Models;

namespace ValteMex.VIM.Common.Models
{
    [Serializable]
    [DataContract(Namespace=DomainModelNamespace.Namespace)]
    public class CloudInstanceStatistics : IGetIdentifier<CloudInstanceStatisticsKey>
    {
        /// <summary>
        /// ID has no setter, so the key is serialized from this private field, named ID and placed
        /// first.
        /// </summary>
        [DataMember(Name = "ID", Order=1)]
        private CloudInstanceStatisticsKey _id;
        public CloudInstanceStatisticsKey ID
        {
            get { return _id; }
        }

        public int VirtualMachineID
        {
            get { return _id.VirtualMachineID; }
            // Writes change the shared key object itself, so anyone holding the ID reference sees
            // the new value.
            set { _id.VirtualMachineID = value; }
        }

        public DateTime TimeStamp
        {
            get { return _id.TimeStamp; }
            set { _id.TimeStamp = value; }
        }

        /// <summary>
        /// Not a DataMember, so it does not survive the data contract serializer.
        /// </summary>
        public DateTime PollTime { get; set; }

        [DataMember]
        public double Availability { get; set; }

        [DataMember]
        public MinMaxAvgValue CPULoad { get; set; }

        [DataMember]
        public MinMaxAvgValue NetworkUsageRate { get; set; }

        [DataMember]
        public MinMaxAvgValue NetworkTransmitRate { get; set; }

        [DataMember]
        public MinMaxAvgValue NetworkReceiveRate { get; set; }

        [DataMember]
        public MinMaxAvgValue IOPSTotal { get; set; }

        [DataMember]
        public MinMaxAvgValue IOPSRead { get; set; }

        [DataMember]
        public MinMaxAvgValue IOPSWrite { get; set; }

        [DataMember]
        public MinMaxAvgValue DiskReadInBytesPerSecond { get; set; }

        [DataMember]
        public MinMaxAvgValue DiskWriteInBytesPerSecond { get; set; }

        [DataMember]
        public long Weight { get; set; }

        public CloudInstanceStatistics(int virtualMachineId, DateTime sampleTime)
        {
            // The only constructor, so a normally built instance always starts with a key.
            _id = new CloudInstanceStatisticsKey(virtualMachineId, sampleTime);
        }
    }
}
