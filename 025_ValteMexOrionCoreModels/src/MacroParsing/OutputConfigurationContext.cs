/*
 * A macro context that carries only the output content type, serialized in the OrionCore data
 * contract namespace.
 */
using System.Runtime.Serialization;

namespace ValteMex.Orion.Core.Models.MacroParsing
{
    [DataContract(Name = "OutputConfigurationContext", Namespace = DataContractNamespaces.OrionCore)]
    public class OutputConfigurationContext : ContextBase
    {
        [DataMember]
        public OutputContentType ContentType { get; set; }
    }
}
