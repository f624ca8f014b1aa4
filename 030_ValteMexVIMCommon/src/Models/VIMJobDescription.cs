/*
 * Groups what one polling job needs: node ID, infrastructure type, the PollingTask, a service URI
 * and a credential ID.
 */
using ValteMex.VIM.Common;
using ValteMex.VIM.Common.Enums;

namespace ValteMex.VIM.Common.Models
{
    public class VIMJobDescription
    {
        public int NodeId { get; set; }
        public InfrastructureType InfrastructureType { get; set; }
        public PollingTask PollingTask { get; set; }
        public ServiceURI Service { get; set; }
        public long CredentialID { get; set; }
    }
}
