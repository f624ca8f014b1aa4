using System;

namespace ValteMex.Common.Security
{
    /// <summary>
    /// Thrown when a credential can't be found
    /// </summary>
    public class CredentialNotFoundException : Exception
    {
    }
}
