// Stands in for System.Management.TextFormat of the framework's System.Management (WMI).
namespace System.Management
{
    public enum TextFormat
    {
        Mof = 0,
        CimDtd20 = 1,
        WmiDtd20 = 2
    }
}
