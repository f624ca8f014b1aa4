/*
 * Records how much datastore space one virtual machine consumed at a sample time, as a
 * serializable data contract. The identity is a composite key of machine ID, datastore ID and
 * sample time, held in one field. The three matching properties read and write through that key,
 * and Equals and GetHashCode use exactly those parts. CreateFromModel builds an instance from a
 * machine-datastore model by copying only ConsumedSpace.
 */
namespace ValteMex.VIM.Common.Models
{
    using ValteMex.Orion.Core.Common.Models;
    using System;
    using System.Runtime.Serialization;

    [Serializable, DataContract(Name="VMDatastoreStatistic", Namespace="http://schemas.valtemex.com/2008/Virtualization")]
    public class VMDatastoreStatistic : IGetIdentifier<VMDatastoreStatisticKey>, IEquatable<VMDatastoreStatistic>
    {
        [DataMember(Name="ID", Order=1)]
        private VMDatastoreStatisticKey _id;

        public VMDatastoreStatistic(int virtualMachineID, int datastoreID, DateTime sampleTime)
        {
            // Only the key is set, so ConsumedSpace stays null until it is assigned.
            this._id = new VMDatastoreStatisticKey(virtualMachineID, datastoreID, sampleTime);
        }

        public bool Equals(VMDatastoreStatistic other)
        {
            // The exact runtime type must match, so a subclass instance never equals a base
            // instance even when the key is the same.
            return (((other != null) && (other.GetType() == base.GetType())) && ((this.VirtualMachineID == other.VirtualMachineID) && (this.DatastoreID == other.DatastoreID) && (this.SampleTime == other.SampleTime)));
        }

        public override bool Equals(object obj)
        {
            VMDatastoreStatistic other = obj as VMDatastoreStatistic;
            return ((other != null) && this.Equals(other));
        }

        public override int GetHashCode()
        {
            // Joins the three key parts with dashes, so objects that Equals treats as equal hash
            // alike. For example, machine 3 and datastore 12 give "3-12-" followed by the sample
            // time text.
            return string.Format("{0}-{1}-{2}", this.VirtualMachineID, this.DatastoreID, this.SampleTime).GetHashCode();
        }

        public static VMDatastoreStatistic CreateFromModel(VirtualMachineDatastore virtualMachineDatastore, int virtualMachineID, int datastoreID, DateTime sampleTime)
        {
            // virtualMachineDatastore must not be null. The key values come from the separate
            // arguments, not from the model.
            VMDatastoreStatistic statistic = new VMDatastoreStatistic(virtualMachineID, datastoreID, sampleTime) {
                ConsumedSpace = virtualMachineDatastore.ConsumedSpace
            };
            return statistic;
        }

        public int DatastoreID
        {
            get
            {
                return this._id.DataStoreID;
            }
            set
            {
                this._id.DataStoreID = value;
            }
        }

        public VMDatastoreStatisticKey ID
        {
            get
            {
                return this._id;
            }
        }

        [DataMember]
        public long? ConsumedSpace { get; set; }

        public DateTime SampleTime
        {
            get
            {
                return this._id.SampleTime;
            }
            set
            {
                this._id.SampleTime = value;
            }
        }

        public int VirtualMachineID
        {
            get
            {
                return this._id.VirtualMachineID;
            }
            set
            {
                this._id.VirtualMachineID = value;
            }
        }
    }
}
