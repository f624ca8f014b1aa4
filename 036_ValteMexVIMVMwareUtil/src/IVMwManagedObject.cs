namespace ValteMex.VIM.VMware.Util
{
    /// <summary>
    /// A VMware managed object read from the property collector, identified by its managed object ID.
    /// </summary>
    public interface IVMwManagedObject
    {
        string ObjectID { get; set; }
    }
}
