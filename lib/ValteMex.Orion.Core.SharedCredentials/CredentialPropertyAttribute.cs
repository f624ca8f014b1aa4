using System;

namespace ValteMex.Orion.Core.SharedCredentials
{
    /// <summary>
    /// Marks a credential property that CredentialManager stores and reads back.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public sealed class CredentialPropertyAttribute : Attribute
    {
    }
}
