/*
 * Describes one resource pool: its status, the CPU and memory usage and reservations reported at
 * runtime, and the allocation settings of its configuration. VMwareResultHelper fills it from the
 * raw properties through the PropertyName paths.
 */
using System;
using ValteMex.VIM.Contract;
using Vim25Api;

namespace ValteMex.VIM.VMware.Util.VMwareEntities
{
    [ClassName("ResourcePool")]
    public class VMwResourcePool : VMwManagedEntity
    {
        [PropertyName("configStatus")]
        public ManagedEntityStatus ConfigStatus { get; set; }

        [PropertyName("overallStatus")]
        public ManagedEntityStatus OverallStatus { get; set; }

        /// <summary>
        /// Long and int properties default to 0 when the server omits the path, so a missing value
        /// cannot be told apart from a reported zero.
        /// </summary>
        [PropertyName("runtime.cpu.maxUsage")]
        public long CpuMaxUsage { get; set; }

        [PropertyName("runtime.cpu.overallUsage")]
        public long CpuOverallUsage { get; set; }

        [PropertyName("runtime.cpu.reservationUsedForVm")]
        public long CpuReservationUsedForVM { get; set; }

        [PropertyName("runtime.cpu.reservationUsed")]
        public long CpuReservationUsed { get; set; }

        [PropertyName("runtime.memory.maxUsage")]
        public long MemMaxUsage { get; set; }

        [PropertyName("runtime.memory.overallUsage")]
        public long MemOverallUsage { get; set; }

        [PropertyName("runtime.memory.reservationUsedForVm")]
        public long MemReservationUsedForVM { get; set; }

        [PropertyName("runtime.memory.reservationUsed")]
        public long MemReservationUsed { get; set; }

        /// <summary>
        /// Nullable, so an absent timestamp stays null; ConvertValue converts to the underlying
        /// DateTime when the raw value is of another type.
        /// </summary>
        [PropertyName("config.lastModified")]
        public DateTime? LastModifiedTime { get; set; }

        [PropertyName("config.cpuAllocation.expandableReservation")]
        public bool CpuExpandable { get; set; }

        [PropertyName("config.cpuAllocation.limit")]
        public long CpuLimit { get; set; }

        [PropertyName("config.cpuAllocation.reservation")]
        public long CpuReservation { get; set; }

        /// <summary>
        /// Unless the raw value already is a SharesLevel, its text is parsed case-insensitively; an
        /// unknown name makes Enum.Parse throw, which is logged and leaves the default level.
        /// </summary>
        [PropertyName("config.cpuAllocation.shares.level")]
        public SharesLevel CpuShareLevel { get; set; }

        [PropertyName("config.cpuAllocation.shares.shares")]
        public int CpuShareCount { get; set; }

        [PropertyName("config.memoryAllocation.expandableReservation")]
        public bool MemExpandable { get; set; }

        [PropertyName("config.memoryAllocation.limit")]
        public long MemLimit { get; set; }

        [PropertyName("config.memoryAllocation.reservation")]
        public long MemReservation { get; set; }

        [PropertyName("config.memoryAllocation.shares.level")]
        public SharesLevel MemShareLevel { get; set; }

        [PropertyName("config.memoryAllocation.shares.shares")]
        public int MemShareCount { get; set; }
    }
}
