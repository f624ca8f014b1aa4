/*
 * Plain holder pairing a source entity and its primary key with a target entity and its primary
 * key.
 */
namespace ValteMex.Orion.Core.Models.AppStack
{
    public class MembershipTwinEntry
    {
        public string SourceEntity { get; set; }
        public string TargetEntity { get; set; }
        public string SourcePrimaryKey { get; set; }
        public string TargetPrimaryKey { get; set; }
    }
}
