/*
 * WCF contract of the business layer service: reading and updating a network interface record, and
 * setting an interface's power level. The proxy implements it over net.tcp.
 */
using System.ServiceModel;
using ValteMex.Orion.Core.Common.Models;

namespace ValteMex.NPM.Common
{
    /// <summary>
    /// The interface operations of the NPM business layer service.
    /// </summary>
    [ServiceContract(Name = "NPMBusinessLayer", Namespace = "http://schemas.valtemex.com/2008/Orion/NPM")]
    public interface INPMBusinessLayer
    {
        [OperationContract]
        Interface GetNpmInterface(int interfaceId);

        [OperationContract]
        void UpdateInterface(Interface nodeInterface);

        [OperationContract]
        void EnergyWiseSetInterfacePowerLevel(string interfaceId, int powerLevel);
    }
}
