/*
 * Maps a VMware cluster compute resource to typed properties. Each property's attribute names the
 * vSphere property path that is read into it, and nullable types hold values that may be absent.
 * The two metric properties with the extra true argument hold min, max and average values, and the
 * constructor creates them so they start out non-null.
 */
using ValteMex.VIM.Common;
using ValteMex.VIM.Contract;
using Vim25Api;

namespace ValteMex.VIM.VMware.Util.VMwareEntities
{
    [ClassName("ClusterComputeResource")]
    public class VMwCluster : VMwManagedEntity
    {
        public VMwCluster()
        {
            CpuUsageMhz = new MinMaxAvgValue();
            MemConsumedKB = new MinMaxAvgValue();
        }

        [PropertyName("configStatus")]
        public ManagedEntityStatus ConfigStatus { get; set; }

        [PropertyName("overallStatus")]
        public ManagedEntityStatus OverallStatus { get; set; }

        /// <summary>
        /// vSphere reports totalMemory in bytes and totalCpu in MHz.
        /// </summary>
        [PropertyName("summary.totalMemory")]
        public long TotalMemory { get; set; }

        [PropertyName("summary.totalCpu")]
        public int TotalCpu { get; set; }

        [PropertyName("summary.numCpuCores")]
        public short CpuCoreCount { get; set; }

        [PropertyName("summary.numCpuThreads")]
        public short CpuThreadCount { get; set; }

        /// <summary>
        /// vSphere reports effectiveCpu in MHz and effectiveMemory in MB, so these units differ
        /// from TotalMemory's bytes.
        /// </summary>
        [PropertyName("summary.effectiveCpu")]
        public int? EffectiveCpu { get; set; }

        [PropertyName("summary.effectiveMemory")]
        public long? EffectiveMemory { get; set; }

        [PropertyName("configuration.drsConfig.defaultVmBehavior")]
        public DrsBehavior DrsBehaviour { get; set; }

        [PropertyName("configuration.drsConfig.enabled")]
        public bool? DrsSatus { get; set; }

        [PropertyName("configuration.drsConfig.vmotionRate")]
        public int? DrsVmotionRate { get; set; }

        [PropertyName("configuration.dasConfig.admissionControlEnabled")]
        public bool? HaAdmissionControlStatus { get; set; }

        [PropertyName("configuration.dasConfig.enabled")]
        public bool? HaStatus { get; set; }

        [PropertyName("configuration.dasConfig.failoverLevel")]
        public int? HaFailoverLevel { get; set; }

        [PropertyName("cpu.usagemhz.average", true)]
        public MinMaxAvgValue CpuUsageMhz { get; set; }

        [PropertyName("mem.consumed.average", true)]
        public MinMaxAvgValue MemConsumedKB { get; set; }
    }
}
