/*
 * One summary entry pairing a message with a KB link. MigrateLicensesTask adds these as warnings.
 */
namespace ValteMex.ConfigurationWizard.Common
{
    public class SummaryDetail
    {
        public string Message { get; set; }
        public string KbLink { get; set; }
    }
}
