/*
 * Telemetry settings for one session: an opt-in flag and a category that falls back to a fixed
 * default whenever it is unset or set to null.
 */
using System;

namespace ValteMex.ConfigurationWizard.Common
{
    public class CwMetricConfiguration
    {
        private string _oipCategory;
        private const string DefaultOipCategory = "telemetry+ConfigWizard";

        public Guid SessionId { get; set; }

        public string OipCategory
        {
            get { return _oipCategory ?? DefaultOipCategory; }
            set { _oipCategory = value; }
        }

        public bool OipOptInState { get; set; }
    }
}
