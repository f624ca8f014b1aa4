using ValteMex.VIM.Contract;

namespace ValteMex.VIM.VMware.Util.VMwareEntities
{
    [ClassName("Datastore")]
    public class VMwDatastore : VMwManagedEntity
    {
        /// <summary>
        /// The datastore URL, the same from every host and vCenter that sees the datastore.
        /// </summary>
        [PropertyName("summary.url")]
        public string UniqueIdentifier { get; set; }
    }
}
