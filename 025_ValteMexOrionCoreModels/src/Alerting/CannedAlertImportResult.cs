/*
 * Reports one imported item as a data contract with explicit member names, so renaming a property
 * does not change its serialized name.
 */
namespace ValteMex.Orion.Core.Models.Alerting
{
    using System.Runtime.Serialization;

    [DataContract (Name = "CannedAlertImportResult")]
    public class CannedAlertImportResult
    {
        [DataMember(Name = "ImportId")]
        public string ImportId { get; set; }

        [DataMember(Name = "Name")]
        public string Name { get; set; }

        [DataMember(Name = "Description")]
        public string Description { get; set; }

        [DataMember(Name = "Status")]
        public bool Status { get; set; }

        [DataMember(Name = "ObjectType")]
        public string ObjectType { get; set; }

        public CannedAlertImportResult()
        {
        }

        /// <summary>
        /// Null text arguments become string.Empty, so Name, Description and ObjectType are never
        /// null after this constructor. ImportId is not set here and stays null.
        /// </summary>
        public CannedAlertImportResult(string name, string description, bool status, string objectType)
        {
            this.Name = name ?? string.Empty;
            this.Description = description ?? string.Empty;
            this.Status = status;
            this.ObjectType = objectType ?? string.Empty;
        }
    }
}
