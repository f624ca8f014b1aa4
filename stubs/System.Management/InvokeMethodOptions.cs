// Stands in for System.Management.InvokeMethodOptions of the framework's System.Management (WMI); callers pass null.
namespace System.Management
{
    public class InvokeMethodOptions
    {
    }
}
