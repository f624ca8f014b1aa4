// Stands in for System.Management.ObjectGetOptions of the framework's System.Management (WMI); callers pass null.
namespace System.Management
{
    public class ObjectGetOptions
    {
    }
}
