/*
 * Contract for reading licences as a sequence of LicenseInfoModel items.
 */
using System.Collections.Generic;
using ValteMex.Orion.Core.Common.Models;

namespace ValteMex.Orion.Core.Common.DALs
{
    internal interface ILicensingDAL
    {
        IEnumerable<LicenseInfoModel> GetLicenses();
    }
}
