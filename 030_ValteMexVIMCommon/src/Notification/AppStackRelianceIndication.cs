/*
 * Builds an indication for a named reliance between a source entity and a target entity, on top of
 * VimIndicationBase. The constructor stores the reliance name and both entities.
 * GetIndicationProperties exposes only the reliance name, while GetSourceInstanceProperties
 * flattens both entities' URIs, entity names and ids into one property bag.
 */
using ValteMex.InformationService.Contract2;
using ValteMex.VIM.Common.Models;

namespace ValteMex.VIM.Common.Notification
{
    public class AppStackRelianceIndication : VimIndicationBase
    {
        public AppStackRelianceIndication(string indicationType, string relianceName, RelianceIndicationEntity sourceEntity, RelianceIndicationEntity targetEntity)
            : base(indicationType)
        {
            RelianceName = relianceName;
            SourceEntity = sourceEntity;
            TargetEntity = targetEntity;
        }

        public string RelianceName { get; set; }

        public RelianceIndicationEntity SourceEntity { get; set; }

        public RelianceIndicationEntity TargetEntity { get; set; }


        public override PropertyBag GetIndicationProperties()
        {
            return new PropertyBag
            {
                { "SourceInstanceType", RelianceName }
            };
        }

        public override PropertyBag GetSourceInstanceProperties()
        {
            // Both entities are dereferenced here, so SourceEntity and TargetEntity must be set
            // before this is called. Each id is keyed by that entity's own IdName rather than by a
            // fixed key.
            return new PropertyBag
            {
                { "InstanceType", RelianceName },
                { "SourceUri", SourceEntity.Uri },
                { "TargetUri", TargetEntity.Uri },
                { "SourceInstanceType", SourceEntity.EntityName },
                { "TargetInstanceType", TargetEntity.EntityName },
                { SourceEntity.IdName, SourceEntity.Id },
                { TargetEntity.IdName, TargetEntity.Id }
            };
        }
    }
}
