/*
 * Describes a change to a VIM host as an indication. The constructors keep the host ID and, when
 * given Host objects, copy their fields into property bags, which the base class compares to find
 * what changed. GetSourceInstanceProperties builds the payload from the ID, a lazily built URI and
 * the current snapshot. For a modification, ReportIndication also publishes reliance indications
 * that move the host's links to its node, datacenter and cluster from the old IDs to the new ones.
 */
using System;
using ValteMex.InformationService.Contract2;
using ValteMex.Orion.Core.Common.Indications;
using ValteMex.VIM.Common.Helpers;
using ValteMex.VIM.Common.Models;

namespace ValteMex.VIM.Common.Notification
{
    public class HostIndication : VimIndicationBase
    {
        /// <summary>
        /// Identity of the host, used in the payload, the generated URI and every reliance entity.
        /// </summary>
        private readonly int _hostId;

        /// <summary>
        /// Not readonly because SourceInstanceUri fills it on first read when the constructor got
        /// no URI.
        /// </summary>
        private string _hostUri;

        /// <summary>
        /// Leaves both snapshots null, so the base change check finds nothing and only
        /// ReportIndication(false) publishes this indication.
        /// </summary>
        public HostIndication(IndicationType indicationType, int hostId, string uri = null)
            : base(indicationType)
        {
            _hostId = hostId;
            _hostUri = uri;
        }

        /// <summary>
        /// With only a current snapshot and OldProperties null, every current field counts as
        /// changed in the base diff.
        /// </summary>
        public HostIndication(IndicationType indicationType, Host host, string uri = null)
            : base(indicationType)
        {
            if (host == null)
                throw new ArgumentNullException("host");

            _hostId = host.ID;
            _hostUri = uri;

            CurrentProperties = GetHostProperties(host);
        }

        /// <summary>
        /// Snapshots both versions, so the base class reports only the fields that differ and the
        /// reliance methods can see which parent IDs moved.
        /// </summary>
        public HostIndication(IndicationType indicationType, Host host, Host oldHost, string uri = null)
            : base(indicationType)
        {
            if (host == null)
                throw new ArgumentNullException("host");

            if (oldHost == null)
                throw new ArgumentNullException("oldHost");

            _hostId = host.ID;
            _hostUri = uri;

            CurrentProperties = GetHostProperties(host);
            OldProperties = GetHostProperties(oldHost);
        }

        /// <summary>
        /// InstanceType, Uri and HostID always appear. The Object-prefixed keys copy selected
        /// snapshot fields and stay distinct from the changed fields, which are appended afterwards
        /// under raw names such as NodeID.
        /// </summary>
        public override PropertyBag GetSourceInstanceProperties()
        {
            PropertyBag instanceProps = new PropertyBag
                                            {
                                                { "InstanceType", SourceInstanceType }, 
                                                { "Uri", SourceInstanceUri }, 
                                                { "HostID", _hostId }
                                            };

            if (CurrentProperties != null)
            {
                instanceProps.Add("ObjectManagedObjectID", CurrentProperties["ManagedObjectID"]);
                instanceProps.Add("ObjectNodeID", CurrentProperties["NodeID"]);
                instanceProps.Add("ObjectStatus", CurrentProperties["ManagedStatus"]);
                instanceProps.Add("ObjectBiosSerial", CurrentProperties["BiosSerial"]);
                instanceProps.Add("ObjectHostName", CurrentProperties["HostName"]);
            }

            AddChangedProperties(instanceProps);

            return instanceProps;
        }

        /// <summary>
        /// Both snapshots are built here, so their keys match one-to-one when the base class
        /// compares them.
        /// </summary>
        private PropertyBag GetHostProperties(Host host)
        {
            var props = new PropertyBag();

            props.Add("ManagedObjectID", host.ManagedObjectID);
            props.Add("NodeID", host.NodeID);
            props.Add("HostName", host.HostName);
            props.Add("ClusterID", host.ClusterID);
            props.Add("DataCenterID", host.DataCenterID);
            props.Add("CredentialID", host.CredentialID);
            props.Add("BiosSerial", host.BiosSerial);
            props.Add("IPAddress", host.IPAddress);
            props.Add("ManagedStatus", (int)host.ManagedStatus);
            props.Add("Platform", (int)host.Platform);

            return props;
        }

        public override string SourceInstanceType
        {
            get { return "Orion.VIM.Hosts"; }
        }

        public override string SourceInstanceUri
        {
            // A URI given to the constructor wins. Otherwise one is generated from the HostID key
            // and cached in the field, so later reads return the same string.
            get { return _hostUri ?? (_hostUri = VimSwisHelper.GenerateSwisUri("Orion.VIM.Hosts", "HostID", _hostId)); }
        }

        /// <summary>
        /// Publishes this indication first, subject to the onlyIfChanged check. For modifications
        /// it then sends the reliance updates, whether or not the base call actually published.
        /// </summary>
        public override void ReportIndication(bool onlyIfChanged)
        {
            base.ReportIndication(onlyIfChanged);

            // Each check below only tests that the key exists. That holds for any snapshot from
            // GetHostProperties, so all three reliance methods run for a modification built from
            // Host objects.
            if (_indicationTypeString == "System.InstanceModified")
            {
                if (CurrentProperties.ContainsKey("NodeID"))
                    ReportHostToNodeReliance();
                if (CurrentProperties.ContainsKey("DataCenterID"))
                    ReportHostToDataCenterReliance();
                if (CurrentProperties.ContainsKey("ClusterID"))
                    ReportHostToClusterReliance();
            }
        }

        /// <summary>
        /// If the old NodeID was set and differs from the current one, the old link is deleted;
        /// then, if a current NodeID exists, a link to it is created. Example: old 5 and current 7
        /// give a delete for node 5, then a create for node 7. Old 5 and current 5 give only the
        /// create.
        /// </summary>
        private void ReportHostToNodeReliance()
        {
            var hostEntity = new RelianceIndicationEntity("Orion.VIM.Hosts", "HostID", _hostId);

            // The int cast expects a boxed int. The int? cast makes a null current ID compare
            // unequal, so the old link is still deleted.
            if (OldProperties != null && OldProperties["NodeID"] != null && ((int)OldProperties["NodeID"]) != (int?)CurrentProperties["NodeID"])
            {
                var oldNodeEntity = new RelianceIndicationEntity("Orion.Nodes", "NodeID", (int)OldProperties["NodeID"]);
                var rii = new AppStackRelianceIndication("System.InstanceDeleted", "Orion.Rely.VIM.HostRelyOnNode", hostEntity, oldNodeEntity);
                rii.ReportIndication(false);
            }

            if (CurrentProperties["NodeID"] != null)
            {
                var nodeEntity = new RelianceIndicationEntity("Orion.Nodes", "NodeID", (int)CurrentProperties["NodeID"]);
                var rii = new AppStackRelianceIndication("System.InstanceCreated", "Orion.Rely.VIM.HostRelyOnNode", hostEntity, nodeEntity);
                rii.ReportIndication(false);
            }
        }

        /// <summary>
        /// Same delete-old, create-new steps as the node method, using datacenter entities and the
        /// HostsRelyOnDataCenter relation.
        /// </summary>
        private void ReportHostToDataCenterReliance()
        {
            var hostEntity = new RelianceIndicationEntity("Orion.VIM.Hosts", "HostID", _hostId);

            if (OldProperties != null && OldProperties["DataCenterID"] != null && ((int)OldProperties["DataCenterID"]) != (int?)CurrentProperties["DataCenterID"])
            {
                var oldNodeEntity = new RelianceIndicationEntity("Orion.VIM.DataCenters", "DataCenterID", (int)OldProperties["DataCenterID"]);
                var rii = new AppStackRelianceIndication("System.InstanceDeleted", "Orion.Rely.VIM.HostsRelyOnDataCenter", hostEntity, oldNodeEntity);
                rii.ReportIndication(false);
            }

            if (CurrentProperties["DataCenterID"] != null)
            {
                var nodeEntity = new RelianceIndicationEntity("Orion.VIM.DataCenters", "DataCenterID", (int)CurrentProperties["DataCenterID"]);
                var rii = new AppStackRelianceIndication("System.InstanceCreated", "Orion.Rely.VIM.HostsRelyOnDataCenter", hostEntity, nodeEntity);
                rii.ReportIndication(false);
            }
        }

        /// <summary>
        /// Same steps for the cluster link. A host with no ClusterID before or after produces no
        /// cluster reliance indication.
        /// </summary>
        private void ReportHostToClusterReliance()
        {
            var hostEntity = new RelianceIndicationEntity("Orion.VIM.Hosts", "HostID", _hostId);

            if (OldProperties != null && OldProperties["ClusterID"] != null && ((int)OldProperties["ClusterID"]) != (int?)CurrentProperties["ClusterID"])
            {
                var oldNodeEntity = new RelianceIndicationEntity("Orion.VIM.Clusters", "ClusterID", (int)OldProperties["ClusterID"]);
                var rii = new AppStackRelianceIndication("System.InstanceDeleted", "Orion.Rely.VIM.HostsRelyOnCluster", hostEntity, oldNodeEntity);
                rii.ReportIndication(false);
            }

            if (CurrentProperties["ClusterID"] != null)
            {
                var nodeEntity = new RelianceIndicationEntity("Orion.VIM.Clusters", "ClusterID", (int)CurrentProperties["ClusterID"]);
                var rii = new AppStackRelianceIndication("System.InstanceCreated", "Orion.Rely.VIM.HostsRelyOnCluster", hostEntity, nodeEntity);
                rii.ReportIndication(false);
            }
        }
    }
}
