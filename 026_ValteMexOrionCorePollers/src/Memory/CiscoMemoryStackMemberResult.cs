/*
 * Holds the memory figures for one member of a stack, indexed by member, as a serializable data
 * contract with value equality and a readable text form. Two results are equal when all three
 * properties match.
 */
using System;
using System.Runtime.Serialization;

namespace ValteMex.Orion.Core.Pollers.Memory
{
    [Serializable]
    [DataContract(Name = "CiscoMemoryStackMemberResult", Namespace = "http://schemas.valtemex.com/2008/Orion")]
    public class CiscoMemoryStackMemberResult : IEquatable<CiscoMemoryStackMemberResult>
	{
        [DataMember]
        public int MemberIndex { get; set; }

        [DataMember]
        public double MemberTotalMemory { get; set; }

        [DataMember]
        public double MemberUsedMemory { get; set; }

        public bool Equals(CiscoMemoryStackMemberResult other)
        {
            // A null argument is never equal; the object overload also lands here with null when
            // the argument is of another type.
            if (other == null)
            {
                return false;
            }

            // The three property comparisons are joined with &&, so the first mismatch ends the
            // check.
            return StringComparer.Ordinal.Equals(this.MemberIndex, other.MemberIndex)
                && StringComparer.Ordinal.Equals(this.MemberTotalMemory, other.MemberTotalMemory)
                && StringComparer.Ordinal.Equals(this.MemberUsedMemory, other.MemberUsedMemory);
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as CiscoMemoryStackMemberResult);
        }

        public override int GetHashCode()
        {
            return this.MemberIndex.GetHashCode()
                ^ this.MemberTotalMemory.GetHashCode()
                ^ this.MemberTotalMemory.GetHashCode();
        }

        public override string ToString()
        {
            // For index 1, total 512 and used 128 this gives "MemberIndex: 1,MemberTotalMemory:
            // 512, MemberUsedMemory: 128", with doubles formatted in the current culture.
            return string.Format("MemberIndex: {0},MemberTotalMemory: {1}, MemberUsedMemory: {2}", 
                MemberIndex,
                MemberTotalMemory,
                MemberUsedMemory
            );
        }
    }
}
