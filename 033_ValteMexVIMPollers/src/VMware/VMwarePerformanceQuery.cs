using System;
using System.Linq;

namespace ValteMex.VIM.Pollers.VMware
{
    /// <summary>
    /// Serializable identifier for VMware performance objects
    /// </summary>
    public class VMwarePerformanceQuery
    {
        /// <summary>
        /// Constructs a performance query from a name.
        /// </summary>
        /// <param name="nameWithSuffix"></param>
        public VMwarePerformanceQuery(string nameWithSuffix)
        {
            // Expects exactly group.key.rollup.instances. For example, "cpu.usage.average.all"
            // gives Name "cpu.usage.average", GroupKey "cpu", NameKey "usage" and AllInstances
            // true. Any other part count throws ArgumentException, and a rollup that is not a
            // PerfSummaryType member name makes Enum.Parse throw.
            var parts = nameWithSuffix.Split(new char[] { '.' });
            if (parts.Length != 4) throw new ArgumentException("Invalid VMware performance identifier.");
            Name = String.Format("{0}.{1}.{2}", parts[0], parts[1], parts[2]);
            GroupKey = parts[0];
            NameKey = parts[1];
            RollupType = (Vim25Api.PerfSummaryType)Enum.Parse(typeof(Vim25Api.PerfSummaryType), parts[2]);
            // Any suffix other than "all", in any letter case, leaves AllInstances false.
            AllInstances = parts[3].Equals("all", StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Performance metric ID
        /// </summary>
        public int ID { get; set; }
        /// <summary>
        /// Name of performance counter: group.key.rollup
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Performance group name
        /// </summary>
        public string GroupKey { get; set; }
        /// <summary>
        /// Performance metric key name
        /// </summary>
        public string NameKey { get; set; }
        /// <summary>
        /// Rollup
        /// </summary>
        public Vim25Api.PerfSummaryType RollupType { get; set; }
        public string Unit { get; set; }
        public bool AllInstances { get; set; }

        /// <summary>
        /// Equality and the hash use Name only, so ID, Unit and the instance suffix never tell two
        /// queries apart.
        /// </summary>
        public override bool Equals(object obj)
        {
            var other = obj as VMwarePerformanceQuery;
            return other != null && this.Name == other.Name;
        }

        public override int GetHashCode()
        {
            return Name.GetHashCode();
        }

        public override string ToString()
        {
            return String.Format("[VMwarePerformanceQuery] ID: {0}, Name: {1}, GroupKey: {2}, NameKey: {3}, RollupType: {4}, Unit: {5}", 
                ID, Name, GroupKey, NameKey, RollupType, Unit);
        }
    }
}
