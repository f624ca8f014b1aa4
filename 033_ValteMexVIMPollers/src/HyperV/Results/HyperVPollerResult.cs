/*
 * Holds the result of one Hyper-V poll: the host, an optional cluster, and lists of virtual
 * machines, datastores and LUNs. Large VM lists can be shrunk for transport. Compress serializes
 * the list to XML, stores it compressed in CompressedVirtualMachines and empties the list, and
 * Decompress restores it. After Compress, VirtualMachines stays empty until Decompress is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using ValteMex.Orion.Common;
using ValteMex.Orion.Pollers.Framework;
using ValteMex.VIM.Common;
using ValteMex.VIM.Common.Helpers;
using ValteMex.VIM.Common.Models;

namespace ValteMex.VIM.Pollers.HyperV.Results
{
    [Serializable]
    [DataContract(Name = "HyperVPollerResult", Namespace = "http://schemas.valtemex.com/2008/Virtualization")]
    public class HyperVPollerResult : PollerResultBase
    {
        private Host _hyperVHost;
        private Cluster _hyperCluster;
        private IList<VirtualMachine> _virtualMachines;
        private IList<DataStore> _datastores;
        private IList<Lun> _luns;

        /// <summary>
        /// Read once per process from the VMCountLimitForCompression setting, with a default of
        /// 1000.
        /// </summary>
        private static readonly int CompressionLimit = ConfigSettingHelper.GetInt("VMCountLimitForCompression", 1000);

        public HyperVPollerResult()
            : base()
        {
            // The host starts with its platform set to Hyper-V, and every list starts empty so
            // items can be added without null checks.
            _hyperVHost = new Host
            {
                Platform = VirtualizationPlatform.Hyperv
            };

            _virtualMachines = new List<VirtualMachine>();
            _datastores = new List<DataStore>();
            _luns = new List<Lun>();
        }

        [DataMember]
        public int PollingTaskTypeId { get; set; }

        [DataMember]
        public Host HyperVHost
        {
            get
            {
                return _hyperVHost;
            }
            set
            {
                // Host, DataStores, VirtualMachines and Luns all reject null, but HyperVCluster
                // has no such check and may be null.
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                _hyperVHost = value;
            }
        }

        [DataMember]
        public Cluster HyperVCluster
        {
            get { return _hyperCluster; }
            set { _hyperCluster = value; }
        }

        [DataMember]
        public IList<DataStore> DataStores
        {
            get
            {
                return _datastores;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                _datastores = value;
            }
        }

        [DataMember]
        public IList<VirtualMachine> VirtualMachines
        {
            get
            {
                return _virtualMachines;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                _virtualMachines = value;
            }
        }

        /// <summary>
        /// Holds the compressed XML of the VM list between Compress and Decompress, and is null at
        /// any other time.
        /// </summary>
        [DataMember]
        public byte[] CompressedVirtualMachines { get; set; }

        [DataMember]
        public IList<Lun> Luns
        {
            get
            {
                return _luns;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                _luns = value;
            }
        }

        public void Compress()
        {
            // Lists below the limit are left as they are: with the default of 1000, a list of 999
            // VMs is sent uncompressed and a list of 1000 is compressed. The null check covers
            // data-contract deserialization, which does not run the constructor.
            if (VirtualMachines == null || VirtualMachines.Count < CompressionLimit)
            {
                return;
            }

            var vmsString = ContractSerializer.ToXmlString(VirtualMachines);
            CompressedVirtualMachines = CompressorHelper.CompressString(vmsString);
            // The list is replaced with an empty one rather than null, because the setter rejects
            // null.
            VirtualMachines = new List<VirtualMachine>();
        }

        public void Decompress()
        {
            if (CompressedVirtualMachines == null)
            {
                return;
            }

            var vmsString = CompressorHelper.DecompressString(CompressedVirtualMachines);
            // Clearing the field before deserializing means a second Decompress call returns early
            // and does not overwrite the list.
            CompressedVirtualMachines = null;
            VirtualMachines = ContractSerializer.FromXmlString<IList<VirtualMachine>>(vmsString);
        }
    }
}
