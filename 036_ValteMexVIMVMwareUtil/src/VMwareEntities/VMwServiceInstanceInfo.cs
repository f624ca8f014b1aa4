namespace ValteMex.VIM.VMware.Util.VMwareEntities
{
    /// <summary>
    /// The product of the polled vCenter or ESX server.
    /// </summary>
    public class VMwServiceInstanceInfo
    {
        public string Name { get; set; }

        public string Build { get; set; }

        public string Version { get; set; }

        public override string ToString()
        {
            return string.Format("Name: {0}, Version: {1}, Build: {2}", Name, Version, Build);
        }
    }
}
