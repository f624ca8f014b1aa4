/*
 * Data contract holding licensing state: whether the product is licensed, the product license
 * name, an optional version and element count, and a flag string.
 */
#region

using System;
using System.Runtime.Serialization;
using ValteMex.VIM.Common.SerializableRawStructures;

#endregion

namespace ValteMex.VIM.Common.Models
{
    [Serializable]
    [DataContract(Name = "MasterSlaveLicense", Namespace = VICommonContracts.NAMESPACE)]
    public class MasterSlaveLicense
    {
        [DataMember]
        public bool IsLicensed { get; set; }

        [DataMember]
        public string ProductLicenseName { get; set; }

        [DataMember]
        public int? LicenseVersion { get; set; }

        [DataMember]
        public string Flag { get; set; }

        [DataMember]
        public int? LicensedElements { get; set; }

        public override string ToString()
        {
            // base.ToString() gives the full type name, and null nullable values format as empty
            // text, e.g. "...MasterSlaveLicense, IsLicensed:False, ..., LicenseVersion:, ...".
            return base.ToString() + String.Format(
                    ", IsLicensed:{0}, ProductLicenseName:{1}, LicenseVersion:{2}, Flag:{3}, LicensedElements:{4}",
                    this.IsLicensed, this.ProductLicenseName, this.LicenseVersion, this.Flag, this.LicensedElements);
        }
    }
}
