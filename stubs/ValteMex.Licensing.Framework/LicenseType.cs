// Stand-in for the licensing framework's licence types (the members its callers name).
namespace ValteMex.Licensing.Framework
{
    public enum LicenseType
    {
        Commercial,
        Technical,
        Evaluation,
        EvalExtension
    }
}
