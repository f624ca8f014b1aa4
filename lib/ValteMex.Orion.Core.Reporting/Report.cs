using System;

namespace ValteMex.Orion.Core.Reporting
{
    /// <summary>
    /// A report as its definition names it; the definition itself is kept as XML beside it.
    /// </summary>
    public class Report
    {
        public Guid ReportGuid { get; set; }

        public string Title { get; set; }

        public string Category { get; set; }

        public string Description { get; set; }
    }
}
