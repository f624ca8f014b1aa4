namespace ValteMex.Orion.Packages
{
    public static class OrionConstants
    {
        /// <summary>
        /// Extension of the files that name the packages an installation requires.
        /// </summary>
        public const string RootsFileExtension = "roots";
    }
}
