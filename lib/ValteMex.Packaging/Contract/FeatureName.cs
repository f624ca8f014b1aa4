namespace ValteMex.Packaging.Contract
{
    /// <summary>
    /// A product feature that is switched on; a package that names a feature is installed only
    /// while that feature is on.
    /// </summary>
    public class FeatureName
    {
        public FeatureName(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
