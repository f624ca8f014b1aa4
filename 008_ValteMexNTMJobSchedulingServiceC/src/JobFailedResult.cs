/*
 * Describes a job failure as an error message and a numeric code. It can be serialized as a data
 * contract or through the SerializationInfo constructor and GetObjectData pair, which share the
 * Message and Code keys.
 */
using System;
using System.Runtime.Serialization;

namespace ValteMex.NTM.JobSchedulingService.Contract
{
    [Serializable]
    [DataContract(Name = "JobFailedResult", Namespace = "http://www.contracts.example/NTM/DataContract/2012/03")]
    public class JobFailedResult
    {
        /// <summary>
        /// The Message key differs from the ErrorMessage data member name, so the two serialization
        /// paths store the same value under different names.
        /// </summary>
        private const string CodeKey = @"Code";
        private const string MessageKey = @"Message";

        [DataMember(Name = "ErrorMessage")]
        public String ErrorMessage { get; set; }

        [DataMember(Name = "Code")]
        public Int32 Code { get; set; }

        public JobFailedResult()
        {
            ErrorMessage = String.Empty;
            Code = -1;
        }

        /// <summary>
        /// Reads the same keys GetObjectData writes, so renaming a key breaks reading older
        /// streams.
        /// </summary>
        public JobFailedResult(SerializationInfo info, StreamingContext context)
        {
            ErrorMessage = info.GetString(MessageKey);
            Code = info.GetInt32(CodeKey);
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue(MessageKey, ErrorMessage);
            info.AddValue(CodeKey, Code);
        }
    }
}
