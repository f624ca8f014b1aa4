// Stand-in for the licensing framework's feature names.
namespace ValteMex.Licensing.Framework
{
    public static class WellKnownFeatures
    {
        public const string CustomerIdFeatureName = "CustomerId";
    }
}
