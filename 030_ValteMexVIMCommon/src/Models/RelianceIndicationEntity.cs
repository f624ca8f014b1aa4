/*
 * Identifies one entity by its name, the name of its ID field, the ID value and a URI. The
 * parameterless constructor leaves every property at its default.
 */
using System;
using ValteMex.VIM.Common.Helpers;

namespace ValteMex.VIM.Common.Models
{
    public class RelianceIndicationEntity
    {
        public RelianceIndicationEntity() { }

        public RelianceIndicationEntity(string entityName, string entityIdName, int entityId, string uri)
        {
            EntityName = entityName;
            IdName = entityIdName;
            Id = entityId;
            Uri = uri;
        }

        public RelianceIndicationEntity(string entityName, string entityIdName, int entityId)
        {
            EntityName = entityName;
            IdName = entityIdName;
            Id = entityId;
            // Here the URI is derived from the same three values by VimSwisHelper.GenerateSwisUri
            // instead of being passed in.
            Uri = VimSwisHelper.GenerateSwisUri(entityName, entityIdName, entityId);
        }

        public string Uri { get; set; }

        public string EntityName { get; set; }
        public string IdName { get; set; }
        public int Id { get; set; }
    }
}
