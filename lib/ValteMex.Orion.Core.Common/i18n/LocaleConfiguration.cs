using System;
using System.Collections.Generic;
using System.Linq;
using ValteMex.Orion.Common;

namespace ValteMex.Orion.Core.Common.i18n
{
    /// <summary>
    /// The language packs installed with the product.
    /// </summary>
    public static class LocaleConfiguration
    {
        /// <summary>
        /// The culture names of the core key's InstalledLocales value (comma-separated, e.g.
        /// "de-DE,ja-JP"); none when it is not set.
        /// </summary>
        public static IEnumerable<string> InstalledLocales
        {
            get
            {
                return OrionConfiguration.GetCoreSetting("InstalledLocales", string.Empty)
                    .Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                    .Select(l => l.Trim())
                    .ToList();
            }
        }
    }
}
