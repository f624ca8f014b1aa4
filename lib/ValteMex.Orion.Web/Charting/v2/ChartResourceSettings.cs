namespace ValteMex.Orion.Web.Charting.v2
{
    public static class ChartResourceSettings
    {
        /// <summary>
        /// The ChartDateSpan of a chart whose range is given by DateFromUtc and DateToUtc.
        /// </summary>
        public const string CustomChartDateSpan = "0";
    }
}
