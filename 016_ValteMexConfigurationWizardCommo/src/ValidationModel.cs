namespace ValteMex.ConfigurationWizard.Common
{
    /// <summary>
    /// Results of the checks the wizard's pages run on what was entered.
    /// </summary>
    public static class ValidationModel
    {
        public class DbConnectionValidationResult
        {
            public bool IsValid { get; set; }

            public string ErrorMessage { get; set; }
        }
    }
}
