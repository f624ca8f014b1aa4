/*
 * Collects summary warnings, which are added one at a time and read back together.
 */
using System.Collections.Generic;

namespace ValteMex.ConfigurationWizard.Common
{
    public interface ISummaryInfo
    {
        IEnumerable<SummaryDetail> Warnings { get; }
        void AddWarning(SummaryDetail detail);
    }
}
