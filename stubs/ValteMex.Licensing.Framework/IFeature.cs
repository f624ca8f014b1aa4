// Stand-in for the licensing framework's licence feature.
namespace ValteMex.Licensing.Framework
{
    public interface IFeature
    {
        ulong FeatureValue { get; }
    }
}
