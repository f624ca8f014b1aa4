using System.Collections.Generic;
using System.Linq;
using ValteMex.Licensing.Framework;
using ValteMex.Orion.Core.Common.Models;

namespace ValteMex.Orion.Core.Common.DALs
{
    /// <summary>
    /// The active licences of the licensing framework; the framework throws when there are none.
    /// </summary>
    internal class LicensingDAL : ILicensingDAL
    {
        public IEnumerable<LicenseInfoModel> GetLicenses()
        {
            return LicenseManager.GetInstanceInternal().GetActiveLicenses(true)
                .Select(l => new LicenseInfoModel { IsEvaluation = l.LicenseType == LicenseType.Evaluation || l.LicenseType == LicenseType.EvalExtension })
                .ToList();
        }
    }
}
