/*
 * Lists the formats a query result can be requested in, and the EnumMember values fix their wire
 * names.
 */
using System.Runtime.Serialization;

namespace ValteMex.InformationService
{
    [DataContract(Namespace = "http://schemas.valtemex.com/2007/08/informationservice/queryoptions", Name = "QueryOutputFormat")]
    public enum QueryOutputFormat
    {
        [EnumMember(Value = "PropertyBag")]
        PropertyBag,
        [EnumMember(Value = "Xml")]
        Xml
    }
}
