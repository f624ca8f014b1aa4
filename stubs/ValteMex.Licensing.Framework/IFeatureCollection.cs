// Stand-in for the licensing framework's feature list of a licence.
namespace ValteMex.Licensing.Framework
{
    public interface IFeatureCollection
    {
        int Count { get; }

        bool TryGet(string featureName, out IFeature feature);
    }
}
