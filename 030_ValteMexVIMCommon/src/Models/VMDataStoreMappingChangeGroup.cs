using System.Collections.Generic;

namespace ValteMex.VIM.Common.Models
{
    /// <summary>
    /// VirtualMachineID is taken once in the constructor from the first element. Later Add, Insert
    /// or Remove calls never update it, and elements for other machines do not affect it.
    /// </summary>
    public class VMDataStoreMappingChangeGroup : List<VMDataStoreMappingChange>
    {
        /// <summary>
        /// Gets the VirtualMachineID of the first change in the <see cref="VMDataStoreMappingChange"/>
        /// collection if that collection is not empty.
        /// </summary>
        public int? VirtualMachineID { get; private set; }

        /// <summary>
        /// Creates a <see cref="VMDataStoreMappingChangeGroup"/> instance from a given enumerable.
        /// </summary>
        /// <param name="dataStoreMappingChanges">Enumerable collection of <see cref="VMDataStoreMappingChange"/> instances.</param>
        public VMDataStoreMappingChangeGroup(IEnumerable<VMDataStoreMappingChange> dataStoreMappingChanges)
            : base(dataStoreMappingChanges)
        {
            if (this.Count > 0)
            {
                VirtualMachineID = this[0].VirtualMachineID;
            }
        }

        /// <summary>
        /// Finds the last <see cref="VMDataStoreMappingChange"/> instance in the group that has:
        /// the same VirtualMachineID as the given <paramref name="change"/>
        /// the same DataStoreID as the given <paramref name="change"/>
        /// the InsertDelete field matching the given <paramref name="previousInsertDelete"/>;
        /// that has SampleTime less than the one in the given
        /// <paramref name="change"/>. This is used to find the previous change in relation to the given change.
        /// </summary>
        /// <param name="change">Starting point for search.</param>
        /// <param name="previousInsertDelete">Insert operation if one is searching for an add or a Delete operation if one is searching for a remove.</param>
        /// <returns>A <see cref="VMDataStoreMappingChange"/> instance representing the previous change.</returns>
        public VMDataStoreMappingChange GetPreviousChange(VMDataStoreMappingChange change, DataStoreMappingChangeInsertDelete previousInsertDelete)
        {
            // FindLast picks the last match in list order, not the one with the greatest
            // SampleTime. It is the nearest earlier change only when the list is sorted by
            // SampleTime. The strict < excludes changes that share the given SampleTime. Returns
            // null when nothing matches.
            return FindLast(ch =>
                            ch.SampleTime < change.SampleTime &&
                            (ch.InsertDelete == previousInsertDelete) &&
                            ch.VirtualMachineID == change.VirtualMachineID &&
                            ch.DataStoreID == change.DataStoreID);
        }

        /// <summary>
        /// Finds a complementary <see cref="VMDataStoreMappingChange"/> instance in the group that has:
        /// a different InsertDelete operation from the one specified in the given <paramref name="change"/>,
        /// has SampleTime matching the one in the given <paramref name="change"/>,
        /// and VirtualMachineID that matches the one in the <paramref name="change"/>.
        /// </summary>
        /// <param name="change">Starting point for search.</param>
        /// <returns>A <see cref="VMDataStoreMappingChange"/> instance representing the complementary change.</returns>
        public VMDataStoreMappingChange GetComplementaryChange(VMDataStoreMappingChange change)
        {
            // Find returns the first match in list order, or null. DataStoreID is not compared, so
            // with several opposite operations at that SampleTime for the machine, the earliest
            // listed one wins regardless of datastore.
            return Find(ch =>
                ch.SampleTime == change.SampleTime &&
                ch.InsertDelete != change.InsertDelete &&
                ch.VirtualMachineID == change.VirtualMachineID);
        }
    }
}
