using System;
using System.Runtime.Serialization;

namespace ValteMex.InformationService.Contract2
{
    /// <summary>
    /// One error the information service reports beside a partial query result.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://schemas.valtemex.com/2007/08/informationservice", Name = "ErrorMessage")]
    public class ErrorMessage
    {
        [DataMember(Order = 1)]
        public string ErrorType { get; set; }

        [DataMember(Order = 2)]
        public string Message { get; set; }
    }
}
