namespace ValteMex.Orion.Core.Common.InformationSolutions
{
    public static class InformationServiceConstants
    {
        /// <summary>
        /// Contract namespace of the data that pollers hand on to the Information Service.
        /// </summary>
        public const string Namespace = "http://schemas.valtemex.com/2008/Orion";
    }
}
