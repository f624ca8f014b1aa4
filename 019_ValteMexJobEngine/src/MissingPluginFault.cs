/*
 * Empty data contract; its type alone carries the meaning.
 */
using System.Runtime.Serialization;

namespace ValteMex.JobEngine
{
    [DataContract(Name = "MissingPluginFault", Namespace = "http://schemas.valtemex.com/2007/10/jobengine")]
    public class MissingPluginFault
    {
    }
}
