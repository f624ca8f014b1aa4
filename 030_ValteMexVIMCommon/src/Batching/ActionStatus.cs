/*
 * Lists the states a batch action can be in, each marked EnumMember so the serializer writes it by
 * name.
 */
using System.Runtime.Serialization;

namespace ValteMex.Batching.Contract
{
    [DataContract(Name = "ActionStatus", Namespace = "http://schemas.valtemex.com/2008/Batching")]
    public enum ActionStatus
    {
        [EnumMember] Pending,
        [EnumMember] Running,
        [EnumMember] Succeeded,
        [EnumMember] Failed,
        [EnumMember] Canceled
    }
}
