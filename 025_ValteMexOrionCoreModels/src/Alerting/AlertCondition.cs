/*
 * An empty abstract base marked as a data contract, with no members.
 */
namespace ValteMex.Orion.Core.Models.Alerting
{
    using System.Runtime.Serialization;

    [DataContract]
    public abstract class AlertCondition
    {
    }
}
