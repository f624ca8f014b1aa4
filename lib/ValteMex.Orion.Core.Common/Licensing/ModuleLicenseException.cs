/*
 * The exception ModuleLicense.CheckLicense throws when the licence manager raises a licensing
 * error for a module.
 */
using System;

namespace ValteMex.Orion.Core.Common
{
    [Serializable]
    public class ModuleLicenseException : Exception
    {
        public ModuleLicenseException(string message)
            : base(message)
        {
        }

        public ModuleLicenseException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
