/*
 * Describes a change to a virtual machine as an indication. The constructors keep the VM ID and
 * may copy the current and previous VM into property bags, which the base class compares. The
 * payload adds selected snapshot fields, the whole previous snapshot and the changed fields. For
 * modifications, ReportIndication also moves the VM's reliance links to its node and host: it
 * deletes the link to an old parent ID and creates one to the current parent.
 */
using System;
using ValteMex.InformationService.Contract2;
using ValteMex.Orion.Core.Common.Indications;
using ValteMex.VIM.Common.Helpers;
using ValteMex.VIM.Common.Models;

namespace ValteMex.VIM.Common.Notification
{
    public class VirtualMachineIndication : VimIndicationBase
    {
        /// <summary>
        /// Identity of the VM, used in the payload, the generated URI and both reliance entities.
        /// </summary>
        private readonly int _virtualMachineId;

        /// <summary>
        /// Mutable so SourceInstanceUri can cache a generated URI here.
        /// </summary>
        private string _virtualMachineUri;

        /// <summary>
        /// Leaves both snapshots null, so the change check finds nothing and only
        /// ReportIndication(false) publishes this indication.
        /// </summary>
        public VirtualMachineIndication(IndicationType indicationType, int virtualMachineId, string virtualMachineUri = null)
            : base(indicationType)
        {
            _virtualMachineId = virtualMachineId;
            _virtualMachineUri = virtualMachineUri;
        }

        /// <summary>
        /// Only a current snapshot is taken, so every field counts as changed and
        /// PreviousProperties in the payload is null.
        /// </summary>
        public VirtualMachineIndication(IndicationType indicationType, VirtualMachine virtualMachine, string virtualMachineUri = null)
            : base(indicationType)
        {
            if (virtualMachine == null)
                throw new ArgumentNullException("virtualMachine");

            _virtualMachineId = virtualMachine.ID;
            _virtualMachineUri = virtualMachineUri;

            CurrentProperties = GetVirtualMachineProperties(virtualMachine);
        }

        /// <summary>
        /// Both snapshots come from GetVirtualMachineProperties, so their keys line up for the diff
        /// and for the reliance checks.
        /// </summary>
        public VirtualMachineIndication(IndicationType indicationType, VirtualMachine virtualMachine, VirtualMachine oldVirtualMachine, string virtualMachineUri = null)
            : base(indicationType)
        {
            if (virtualMachine == null)
                throw new ArgumentNullException("virtualMachine");

            if (oldVirtualMachine == null)
                throw new ArgumentNullException("oldVirtualMachine");

            _virtualMachineId = virtualMachine.ID;
            _virtualMachineUri = virtualMachineUri;

            CurrentProperties = GetVirtualMachineProperties(virtualMachine);
            OldProperties = GetVirtualMachineProperties(oldVirtualMachine);
        }

        /// <summary>
        /// Fixed keys come first, then Object-prefixed copies of identifying fields, then the old
        /// snapshot as a nested bag, and last the changed fields under their raw names.
        /// </summary>
        public override PropertyBag GetSourceInstanceProperties()
        {
            PropertyBag instanceProps = new PropertyBag
                                            {
                                                { "InstanceType", SourceInstanceType }, 
                                                { "Uri", SourceInstanceUri }, 
                                                { "VirtualMachineID", _virtualMachineId }
                                            };

            if (CurrentProperties != null)
            {
                instanceProps.Add("ObjectManagedObjectID", CurrentProperties["ManagedObjectID"]);
                instanceProps.Add("ObjectNodeID", CurrentProperties["NodeID"]);
                instanceProps.Add("ObjectName", CurrentProperties["Name"]);
                instanceProps.Add("ObjectUUID", CurrentProperties["UUID"]);
                instanceProps.Add("ObjectRelativePath", CurrentProperties["RelativePath"]);
                instanceProps.Add("ObjectDatastoreIdentifier", CurrentProperties["DatastoreIdentifier"]);
                instanceProps.Add("ObjectPlatformID", CurrentProperties["PlatformID"]);
            }

            // Added even when OldProperties is null, so the key is always present in the payload.
            instanceProps.Add("PreviousProperties", OldProperties);
            AddChangedProperties(instanceProps);

            return instanceProps;
        }

        /// <summary>
        /// Collects the fields that are compared and copied. HostID, ManagedStatus,
        /// MemoryConfigured and ProcessorCount take part in the diff but get no Object-prefixed
        /// key.
        /// </summary>
        private PropertyBag GetVirtualMachineProperties(VirtualMachine virtualMachine)
        {
            var props = new PropertyBag();

            props.Add("ManagedObjectID", virtualMachine.ManagedObjectID);
            props.Add("UUID", virtualMachine.UUID);
            props.Add("HostID", virtualMachine.HostID);
            props.Add("NodeID", virtualMachine.NodeID);
            props.Add("Name", virtualMachine.Name);
            props.Add("ManagedStatus", (int)virtualMachine.ManagedStatus);
            props.Add("RelativePath", virtualMachine.RelativePath);
            props.Add("DatastoreIdentifier", virtualMachine.DatastoreIdentifier);
            props.Add("MemoryConfigured", virtualMachine.MemoryConfigured);
            props.Add("ProcessorCount", virtualMachine.ProcessorCount);
            // PlatformID is derived rather than read. A VM with a RelativePath or a
            // DatastoreIdentifier gets PlatformID_VMware; one with both null gets PlatformID_XEN.
            // Setting either field therefore also changes PlatformID in the diff.
            props.Add("PlatformID", (virtualMachine.RelativePath != null || virtualMachine.DatastoreIdentifier != null) ? (int) WorkspacePlatformID.PlatformID_VMware : (int) WorkspacePlatformID.PlatformID_XEN);


            return props;
        }

        public override string SourceInstanceType
        {
            get { return "Orion.VIM.VirtualMachines"; }
        }

        public override string SourceInstanceUri
        {
            // A URI from the constructor takes precedence. Otherwise one is generated from the
            // VirtualMachineID key once and cached.
            get { return _virtualMachineUri ?? (_virtualMachineUri = VimSwisHelper.GenerateSwisUri("Orion.VIM.VirtualMachines", "VirtualMachineID", _virtualMachineId)); }
        }

        /// <summary>
        /// Publishes this indication, subject to the change check. For modifications it then sends
        /// the reliance updates, even when the base call skipped publishing.
        /// </summary>
        public override void ReportIndication(bool onlyIfChanged)
        {
            base.ReportIndication(onlyIfChanged);

            if (_indicationTypeString == "System.InstanceModified")
            {
                // Snapshots from GetVirtualMachineProperties always contain both keys, so both
                // reliance methods run for a modification built from VM objects.
                if (CurrentProperties.ContainsKey("NodeID"))
                    ReportVMToNodeReliance();
                if (CurrentProperties.ContainsKey("HostID"))
                    ReportVMToHostReliance();
            }
        }

        /// <summary>
        /// Sends a delete for the old node when its ID was set and differs, then a create for the
        /// current node when it is set. Example: old NodeID 3 and current null give only the
        /// delete; old null and current 8 give only the create.
        /// </summary>
        private void ReportVMToNodeReliance()
        {
            var vmEntity = new RelianceIndicationEntity("Orion.VIM.VirtualMachines", "VirtualMachineID", _virtualMachineId);

            // The int cast expects a boxed int. The int? cast makes a null current value compare
            // unequal.
            if(OldProperties != null && OldProperties["NodeID"] != null && ((int)OldProperties["NodeID"]) != (int?)CurrentProperties["NodeID"])
            {
                var oldNodeEntity = new RelianceIndicationEntity("Orion.Nodes", "NodeID", (int)OldProperties["NodeID"]);
                var rii = new AppStackRelianceIndication("System.InstanceDeleted", "Orion.Rely.VIM.VirtualMachineRelyOnNode", vmEntity, oldNodeEntity);
                rii.ReportIndication(false);
            }

            if(CurrentProperties["NodeID"] != null)
            {
                var nodeEntity = new RelianceIndicationEntity("Orion.Nodes", "NodeID", (int)CurrentProperties["NodeID"]);
                var rii = new AppStackRelianceIndication("System.InstanceCreated", "Orion.Rely.VIM.VirtualMachineRelyOnNode", vmEntity, nodeEntity);
                rii.ReportIndication(false);
            }
        }

        /// <summary>
        /// Same steps for the VM-to-host link, using HostID values and host entities.
        /// </summary>
        private void ReportVMToHostReliance()
        {
            var vmEntity = new RelianceIndicationEntity("Orion.VIM.VirtualMachines", "VirtualMachineID", _virtualMachineId);

            // A VM moved from host 4 to host 9 yields a delete for host 4, then a create for host
            // 9. An unchanged host still gets the create.
            if (OldProperties != null && OldProperties["HostID"] != null && ((int)OldProperties["HostID"]) != (int?)CurrentProperties["HostID"])
            {
                var oldHostEntity = new RelianceIndicationEntity("Orion.VIM.Hosts", "HostID", (int)OldProperties["HostID"]);
                var rii = new AppStackRelianceIndication("System.InstanceDeleted", "Orion.Rely.VIM.VirtualMachinesRelyOnHost", vmEntity, oldHostEntity);
                rii.ReportIndication(false);
            }

            if (CurrentProperties["HostID"] != null)
            {
                var hostEntity = new RelianceIndicationEntity("Orion.VIM.Hosts", "HostID", (int)CurrentProperties["HostID"]);
                var rii = new AppStackRelianceIndication("System.InstanceCreated", "Orion.Rely.VIM.VirtualMachinesRelyOnHost", vmEntity, hostEntity);
                rii.ReportIndication(false);
            }
        }
    }
}
