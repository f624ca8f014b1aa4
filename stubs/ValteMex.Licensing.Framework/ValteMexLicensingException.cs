// Stand-in for the licensing framework's exception: the refusal that every licence request gets here.
using System;

namespace ValteMex.Licensing.Framework
{
    [Serializable]
    public class ValteMexLicensingException : Exception
    {
        public ValteMexLicensingException(ErrorCode errorCode)
            : base(string.Format("Licensing error: {0}", errorCode))
        {
            ErrorCode = errorCode;
        }

        public ErrorCode ErrorCode { get; private set; }
    }
}
