// Stand-in for the Active Diagnostics result of one test, as the product exports it in JSON.
using System;
using Newtonsoft.Json;

namespace ValteMex.Orion.ActiveDiagnostics.Contract.Results
{
    public class DiagnosticNode
    {
        public string TextId { get; set; }

        public string DisplayName { get; set; }

        public string Description { get; set; }

        public string Resolution { get; set; }

        public string KbId { get; set; }

        public int CurrentStatus { get; set; }

        public DateTime FinishTime { get; set; }

        public bool Advertise { get; set; }

        public string[] DependsOn { get; set; }

        [JsonIgnore]
        public string SuiteName { get; set; }

        public bool IsActual(DateTime now, int maxAgeInDays)
        {
            return FinishTime >= now.AddDays(-maxAgeInDays);
        }
    }
}
