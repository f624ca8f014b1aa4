/*
 * The last four members are aliases with the values of the three System members, so they yield the
 * same dotted names.
 */
namespace ValteMex.Orion.Core.Common.Indications
{
    public enum IndicationType
    {
        System_InstanceCreated,
        System_InstanceModified,
        System_InstanceDeleted,
        CustomPoller_DiscoveryImportVIM,
        Create = System_InstanceCreated,
        Modify = System_InstanceModified,
        Delete = System_InstanceDeleted,
        Instance_Deleted = System_InstanceDeleted
    }
}
