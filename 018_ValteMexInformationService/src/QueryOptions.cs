/*
 * Wraps the output format a caller picks for Query.
 */
using System.Runtime.Serialization;

namespace ValteMex.InformationService
{
    [DataContract(Namespace = "http://schemas.valtemex.com/2007/08/informationservice/queryoptions", Name = "queryOptions")]
    public class QueryOptions
    {
        /// <summary>
        /// IsRequired means a message without outputFormat fails to deserialize instead of silently
        /// defaulting to PropertyBag, the enum's zero value.
        /// </summary>
        [DataMember(Name = "outputFormat", Order = 1, IsRequired = true)]
        private QueryOutputFormat outputFormat;

        public QueryOptions(QueryOutputFormat outputFormat)
        {
            this.outputFormat = outputFormat;
        }

        public QueryOutputFormat OutputFormat
        {
            get { return outputFormat; }
        }
    }
}
