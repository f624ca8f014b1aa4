using System;

namespace ValteMex.JobEngine
{
    /// <summary>
    /// Names the <see cref="ILicenseValidator"/> type, assembly qualified, that licenses the jobs
    /// of an assembly. Jobs of an assembly without it are not run.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
    public sealed class LicenseValidatorTypeAttribute : Attribute
    {
        public LicenseValidatorTypeAttribute(string typeName)
        {
            TypeName = typeName;
        }

        public string TypeName { get; private set; }
    }
}
