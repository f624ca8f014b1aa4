// Stand-in for the VMware vSphere SOAP SDK (Vim25Api): the rollup of a performance counter

namespace Vim25Api
{
    public enum PerfSummaryType
    {
        average,
        maximum,
        minimum,
        latest,
        summation,
        none
    }
}
