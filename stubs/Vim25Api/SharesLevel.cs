// Stand-in for the VMware vSphere SOAP SDK (Vim25Api): a resource shares level

namespace Vim25Api
{
    public enum SharesLevel
    {
        low,
        normal,
        high,
        custom
    }
}
