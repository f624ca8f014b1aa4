namespace ValteMex.VIM.VMware.Jobs.VMwareService
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using ValteMex.Logging;
    using ValteMex.VIM.Common.VMWareAPI;
    using ValteMex.VIM.VMware.Util;

    /// <summary>
    /// class cointains VMware objects information
    /// </summary>
    /// <typeparam name="TVMwareClass">class represents VMware object</typeparam>
    internal class VMwareLoadEntityInfo<TVMwareClass> where TVMwareClass : IVMwManagedObject, new()
    {
        private static readonly Log log = new Log();

        /// <summary>
        /// Name of VMware class
        /// </summary>
        private readonly string ClassName;

        /// <summary>
        /// Provider of VMwareObject
        /// </summary>
        private readonly Func<IEnumerable<VMwareObject>> ObjectProvider;

        /// <summary>
        /// Initializes a new instance of the VMwareLoadEntityInfo class. 
        ///  Constructor of class
        /// </summary>
        /// <param name="className">variable contains name of vmware class </param>
        /// <param name="objectProvider">provider of vmware object</param>
        public VMwareLoadEntityInfo(string className, Func<IEnumerable<VMwareObject>> objectProvider)
        {
            // Both arguments are required because every later call reads them; the check rejects
            // null and the empty string alike.
            if (string.IsNullOrEmpty(className))
            {
                throw new ArgumentException("className");
            }

            if (objectProvider == null)
            {
                throw new ArgumentException("objectProvider");
            }

            ClassName = className;
            ObjectProvider = objectProvider;
        }

        /// <summary>
        /// Gets information from vmware services via PropertyCollector
        /// </summary>
        /// <returns>list entities</returns>
        public List<TVMwareClass> GetEntities()
        {
            // Default path: the filtered objects are mapped into TVMwareClass instances by
            // VMwareResultHelper under the configured class name.
            return GetEntities(ProceedResults);
        }

        /// <summary>
        /// Gets information from vmware services via PropertyCollector
        /// </summary>
        /// <param name="transformation">A transformation function to apply to the metrics data.</param>
        /// <returns>list entities</returns>
        internal List<TVMwareClass> GetEntities(Func<Dictionary<string, List<VMwareObject>>, List<TVMwareClass>> transformation)
        {
            // Only items whose class name equals the configured name exactly pass the filter.
            var filteredData = ObjectProvider().Where(item => string.Equals(item.ClassName, ClassName, StringComparison.Ordinal)).ToList();

            // The result is keyed by the configured class name only, so the transformation sees
            // exactly one entry holding every filtered object.
            var transformedData = new Dictionary<string, List<VMwareObject>>();
            transformedData.Add(ClassName, filteredData);
            return transformation(transformedData);
        }

        /// <summary>
        /// proceed results
        /// </summary>
        /// <param name="transformedData">prepared data collection</param>
        /// <returns>list entities</returns>
        private List<TVMwareClass> ProceedResults(Dictionary<string, List<VMwareObject>> transformedData)
        {
            // The helper fills this list in place, so an empty provider result yields an empty
            // list rather than null.
            List<TVMwareClass> metrics = new List<TVMwareClass>();

            VMwareResultHelper.ProceedVMwObject<TVMwareClass>(ClassName, transformedData, metrics);

            return metrics;
        }
    }
}
