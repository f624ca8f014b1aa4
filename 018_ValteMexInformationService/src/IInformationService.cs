/*
 * Declares a WCF contract with one Query operation that returns raw bytes.
 */
using System.ServiceModel;

namespace ValteMex.InformationService
{
    [ServiceContract(Name = "InformationService", Namespace = "http://schemas.valtemex.com/2007/08/informationservice")]
    public interface IInformationService
    {
        [OperationContract(Name = "Query")]
        [FaultContract(typeof(InfoServiceFaultContract))]
        byte[] Query(string query, QueryOptions queryOptions);
    }
}
