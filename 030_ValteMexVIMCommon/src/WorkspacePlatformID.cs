/*
 * Platform IDs for VMware and XEN, numbered from one.
 */
namespace ValteMex.VIM.Common
{
    public enum WorkspacePlatformID
    {
        PlatformID_VMware = 1,
        PlatformID_XEN = 2
    }
}
