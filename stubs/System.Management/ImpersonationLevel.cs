// Stands in for System.Management.ImpersonationLevel of the framework's System.Management (WMI).
namespace System.Management
{
    public enum ImpersonationLevel
    {
        Default = 0,
        Anonymous = 1,
        Identify = 2,
        Impersonate = 3,
        Delegate = 4
    }
}
