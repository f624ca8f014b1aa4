namespace ValteMex.Orion.Web.Charting
{
    /// <summary>
    /// How a chart shows the sum of its series: only the sum, or the sum beside the series.
    /// </summary>
    public enum ChartAggregation
    {
        OnlySum,
        AlsoSum
    }
}
