/*
 * Records a virtual machine gaining or losing a datastore mapping at a sample time. The four
 * identifying values live in a key object held in _id. Every property reads and writes through to
 * that key, and both ID properties return the same object.
 */
using System;
using System.Runtime.Serialization;
using ValteMex.Orion.Core.Common.Models;

namespace ValteMex.VIM.Common.Models
{
    [Serializable]
    [DataContract(Name = "VMDataStoreMappingChangeKey", Namespace = "http://schemas.valtemex.com/2008/Virtualization")]
    public class VMDataStoreMappingChangeKey
    {
        [DataMember]
        public int VirtualMachineID { get; set; }

        [DataMember]
        public int DataStoreID { get; set; }

        [DataMember]
        public DateTime SampleTime { get; set; }

        [DataMember]
        public DataStoreMappingChangeInsertDelete InsertDelete { get; set; }

        public VMDataStoreMappingChangeKey(int virtualMachineID, int dataStoreID, DateTime sampleTime, DataStoreMappingChangeInsertDelete insertDelete)
        {
            VirtualMachineID = virtualMachineID;
            DataStoreID = dataStoreID;
            SampleTime = sampleTime;
            InsertDelete = insertDelete;
        }
    }

    [Serializable]
    [DataContract(Name = "VMDataStoreMappingChange", Namespace = "http://schemas.valtemex.com/2008/Virtualization")]
    public class VMDataStoreMappingChange : IGetIdentifier<VMDataStoreMappingChangeKey>, IEquatable<VMDataStoreMappingChange>
    {
        /// <summary>
        /// Serialized under the member name "ID" with order 1. Every wrapper property dereferences
        /// it, so it must be non-null; the constructor guarantees this for new instances.
        /// </summary>
        [DataMember(Name = "ID", Order = 1)]
        private VMDataStoreMappingChangeKey _id;

        public int VirtualMachineID
        {
            get { return _id.VirtualMachineID; }
            set { _id.VirtualMachineID = value; }
        }

        public int DataStoreID
        {
            get { return _id.DataStoreID; }
            set { _id.DataStoreID = value;}
        }

        public DateTime SampleTime
        {
            get { return _id.SampleTime; }
            set { _id.SampleTime = value; }
        }

        public DataStoreMappingChangeInsertDelete InsertDelete
        {
            get { return _id.InsertDelete; }
            set { _id.InsertDelete = value; }
        }

        public VMDataStoreMappingChange(int virtualMachineID, int dataStoreID, DateTime sampleTime, DataStoreMappingChangeInsertDelete insertDelete)
        {
            _id = new VMDataStoreMappingChangeKey(virtualMachineID, dataStoreID, sampleTime, insertDelete);
        }

        public bool Equals(VMDataStoreMappingChange other)
        {
            // The exact-type check means a subclass instance never equals a base instance, even
            // when all values match. DateTime == compares ticks only, so sample times that differ
            // only in Kind still count as equal.
            if (other == null || other.GetType() != GetType())
                return false;

            return VirtualMachineID == other.VirtualMachineID
                   && DataStoreID == other.DataStoreID
                   && SampleTime == other.SampleTime
                   && InsertDelete == other.InsertDelete;
        }

        public override bool Equals(object obj)
        {
            var m = obj as VMDataStoreMappingChange;
            return Equals(m);
        }

        public override int GetHashCode()
        {
            // Hashes text built from the four values, for example IDs 5 and 12 give "5-12-<time
            // text>-<enum text>". Equal instances always produce identical text, so the hash
            // agrees with Equals. Changing a property after the instance is stored in a hash-based
            // collection changes its hash.
            return string.Format("{0}-{1}-{2}-{3}", VirtualMachineID, DataStoreID, SampleTime, InsertDelete).GetHashCode();
        }

        #region Members of IGetIdentifier<VMDataStoreMappingChangeKey>
        /// <summary>
        /// Returns the live key, not a copy, so edits made through it change this instance's
        /// equality and hash.
        /// </summary>
        public VMDataStoreMappingChangeKey ID
        {
            get { return _id; }
        }

        VMDataStoreMappingChangeKey IGetIdentifier<VMDataStoreMappingChangeKey>.ID
        {
            get { return _id; }
        }
        #endregion
    }
}
