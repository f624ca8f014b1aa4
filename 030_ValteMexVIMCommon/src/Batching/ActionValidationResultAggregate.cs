/*
 * Declares an empty batching data contract type that has no members to serialize.
 */
using System.Runtime.Serialization;

namespace ValteMex.Batching.Contract.Models
{
    [DataContract(Name = "ActionValidationResultAggregate", Namespace = "http://schemas.valtemex.com/2008/Batching")]
    public class ActionValidationResultAggregate
    {
    }
}
