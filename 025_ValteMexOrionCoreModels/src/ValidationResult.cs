/*
 * Reports whether a check passed, with its error messages; the static factories wrap the
 * constructors for the valid and invalid cases.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace ValteMex.Orion.Core.Models
{
	[DataContract(Name="ValidationResult")]
    public class ValidationResult
    {
		[DataMember]
		public bool IsValid { get; set; }
		[DataMember]
		public IEnumerable<string> ErrorMessages { get; set; }

        /// <summary>
        /// Leaves ErrorMessages null, unlike the other constructors.
        /// </summary>
        public ValidationResult()
        {
        }

        public ValidationResult(bool isValid)
        {
            IsValid = isValid;
            ErrorMessages = Enumerable.Empty<string>();
        }

        public ValidationResult(bool isValid, IEnumerable<string> errorMessages)
        {
            IsValid = isValid;
            // A null list becomes an empty sequence, so readers can enumerate it without a null
            // check.
            ErrorMessages = errorMessages ?? Enumerable.Empty<string>();
        }

        public ValidationResult(bool isValid, string errorMessage)
        {
            IsValid = isValid;
            // Always a one-item array, even when the message is null.
            ErrorMessages = new[] {errorMessage};
        }

        public static ValidationResult CreateValid()
        {
            return new ValidationResult(true);
        }

        /// <summary>
        /// Called with no arguments, this gives an invalid result with an empty message list.
        /// </summary>
        public static ValidationResult CreateInvalid(params string[] errorMessages)
        {
            return new ValidationResult(false, errorMessages);
        }

        #region Start Task result

        /// <summary>
        /// Root and DC have no DataMember attribute, so the data contract serializer leaves them
        /// out.
        /// </summary>
        public string Root { get; set; }
        public string DC { get; set; }

        #endregion
    }
}
