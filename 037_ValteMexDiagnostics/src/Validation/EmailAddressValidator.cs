using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows.Controls;
using System.Windows.Data;

namespace ValteMex.Diagnostics.Validation
{
    /// <summary>
    /// Checks that a text box holds one e-mail address; the value is the text or the text box's
    /// binding expression.
    /// </summary>
    public class EmailAddressValidator : ValidationRule
    {
        private static readonly Regex EmailAddress = new Regex(@"^[^@\s]+@[^@\s]+\.[^@\s]+$", RegexOptions.Compiled);

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            var expression = value as BindingExpression;
            var text = expression != null ? expression.Target.GetValue(expression.TargetProperty) as string : value as string;

            return text != null && EmailAddress.IsMatch(text.Trim())
                ? ValidationResult.ValidResult
                : new ValidationResult(false, "Enter a valid e-mail address.");
        }
    }
}
