/*
 * VCenter is 0 and each later member adds one, so inserting a member shifts all later values.
 */
namespace ValteMex.VIM.Common
{
    public enum VimEntityType
    {
        VCenter = 0,
        DataCenter,
        Cluster,
        ResourcePool,
        Host,
        VirtualMachine,
        DataStore,
        DiskFile,
        CloudInstance
    }
}
