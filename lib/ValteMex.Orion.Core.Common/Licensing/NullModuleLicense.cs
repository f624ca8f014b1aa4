namespace ValteMex.Orion.Core.Common
{
    /// <summary>
    /// The licence of a package that carries no module licence: never valid.
    /// </summary>
    public class NullModuleLicense : IModuleLicense
    {
        public void CheckLicense()
        {
        }

        public bool IsLicenseValid
        {
            get { return false; }
        }

        public bool IsEvaluation
        {
            get { return false; }
        }

        public int MaxElementCount
        {
            get { return 0; }
        }
    }
}
