// Stand-in for the licensing framework's error codes (the members its callers name).
namespace ValteMex.Licensing.Framework
{
    public enum ErrorCode
    {
        NoValidLicense
    }
}
