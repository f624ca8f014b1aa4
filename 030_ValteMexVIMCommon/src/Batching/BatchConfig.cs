/*
 * Declares an empty batching data contract with no members to serialize.
 */
using System.Runtime.Serialization;

namespace ValteMex.Batching.Contract.Models
{
    [DataContract(Name = "BatchConfig", Namespace = "http://schemas.valtemex.com/2008/Batching")]
    public class BatchConfig
    {
    }
}
