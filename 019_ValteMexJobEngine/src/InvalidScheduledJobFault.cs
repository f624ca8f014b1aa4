/*
 * Fault detail type with no members; the client learns only the type of the fault.
 */
using System.Runtime.Serialization;

namespace ValteMex.JobEngine
{
    [DataContract(Name = "InvalidScheduledJobFault", Namespace = "http://schemas.valtemex.com/2007/10/jobengine")]
    public class InvalidScheduledJobFault
    {
    }
}
