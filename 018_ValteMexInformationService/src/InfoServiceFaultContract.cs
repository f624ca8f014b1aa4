/*
 * Carries an error message as WCF fault detail, copied from an exception by SetFaultDetails.
 */
using System;
using System.Runtime.Serialization;

namespace ValteMex.InformationService
{
    [DataContract(Name = "InformationServiceFaultContract", Namespace = "http://schemas.valtemex.com/2007/08/informationservice")]
    public class InfoServiceFaultContract
    {
        /// <summary>
        /// The field is serialized even though it is private, and IsRequired makes deserialization
        /// fail if the element is absent.
        /// </summary>
        [DataMember(Name = "Message", Order = 1, IsRequired = true)]
        private string _message;
        public virtual void SetFaultDetails(Exception ex)
        {
            _message = ex.Message;
        }
        public string Message
        {
            get { return _message; }
        }
    }
}
