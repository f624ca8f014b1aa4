/*
 * Builds a cluster indication whose current and old property bags are taken from Cluster models.
 * Its source bag adds the cluster id, type and URI, plus Object* copies of a few current values.
 * When a modification is reported, it first reports through the base. It then emits reliance
 * indications that move the cluster's link to its data center: it deletes the link to the old data
 * center when the id changed, and creates the link to the current one.
 */
using System;

using PropertyBag = ValteMex.InformationService.Contract2.PropertyBag;
using ValteMex.Orion.Core.Common.Indications;
using ValteMex.VIM.Common.Helpers;
using ValteMex.VIM.Common.Models;

namespace ValteMex.VIM.Common.Notification
{
	public sealed class ClusterIndication : VimIndicationBase
	{
		private int _clusterId;
		private string _clusterUri;

		/// <summary>
		/// This constructor sets no bags, so GetSourceInstanceProperties skips the Object* keys
		/// unless something else fills CurrentProperties.
		/// </summary>
		public ClusterIndication(IndicationType indicationType, int clusterId, string clusterUri = null) : base(indicationType)
		{
			_clusterId = clusterId;
			_clusterUri = clusterUri;
		}

		public ClusterIndication(IndicationType indicationType, Cluster cluster, string clusterUri = null)
			: base(indicationType)
		{
			// The null check runs before cluster.ID is read, so a null argument fails with a named
			// exception instead of a null dereference.
			if (cluster == null) throw new ArgumentNullException("cluster");

			_clusterId = cluster.ID;
			_clusterUri = clusterUri;
			CurrentProperties = GetClusterProperties(cluster);
		}

		public ClusterIndication(IndicationType indicationType, Cluster cluster, Cluster oldCluster, string clusterUri = null)
			: base(indicationType)
		{
			if (cluster == null) throw new ArgumentNullException("cluster");
			// Both models are required because the old bag is built the same way as the current
			// one.
			if (oldCluster == null) throw new ArgumentNullException("oldCluster");

			_clusterId = cluster.ID;
			_clusterUri = clusterUri;
			CurrentProperties = GetClusterProperties(cluster);
			OldProperties = GetClusterProperties(oldCluster);
		}

		public override PropertyBag GetSourceInstanceProperties()
		{
			var sourceInstanceProperties = new PropertyBag()
				{
					{ "InstanceType", SourceInstanceType },
					{ "Uri", SourceInstanceUri },
					{"ClusterID", _clusterId}
				};
			if (CurrentProperties != null)
			{
				// GetClusterProperties always sets ManagedObjectID, Name and Status, so these
				// reads find their keys for bags it produced.
				sourceInstanceProperties["ObjectManagedObjectID"] = CurrentProperties["ManagedObjectID"];
				sourceInstanceProperties["ObjectName"] = CurrentProperties["Name"];
				sourceInstanceProperties["ObjectStatus"] = CurrentProperties["Status"];
			}
			AddChangedProperties(sourceInstanceProperties);
			return sourceInstanceProperties;
		}

		private PropertyBag GetClusterProperties(Cluster cluster)
		{
			// Status holds ManagedStatus cast to int. The source bag copies it to ObjectStatus.
			var properties = new PropertyBag
				{
					{ "ManagedObjectID", cluster.ManagedObjectID },
					{ "DataCenterID", cluster.DataCenterID },
					{ "Name", cluster.Name },
					{ "Status", (int)cluster.ManagedStatus }
				};
			return properties;
		}

		public override string SourceInstanceType
		{
			get { return "Orion.VIM.Clusters"; }
		}

		public override string SourceInstanceUri
		{
			get
			{
				// A URI given to the constructor wins. Otherwise the URI is generated on the first
				// read and cached in the field for later reads.
				return _clusterUri ?? (_clusterUri = VimSwisHelper.GenerateSwisUri("Orion.VIM.Clusters",
				               "ClusterID", _clusterId));
			}
		}

		public override void ReportIndication(bool onlyIfChanged)
		{
			// The base report goes first, and the reliance indications follow it.
			base.ReportIndication(onlyIfChanged);
			if (_indicationTypeString == "System.InstanceModified")
			{
				// DataCenterID is always present in bags from GetClusterProperties, so reliance
				// runs for every modification built from Cluster models.
				if (CurrentProperties.ContainsKey("DataCenterID"))
					ReportClusterToDataCenterReliance();
			}
		}

		private void ReportClusterToDataCenterReliance()
		{			
			// The cluster is the child side of every reliance indication sent here.
			var childEntity = new RelianceIndicationEntity("Orion.VIM.Clusters", "ClusterID", _clusterId);
			if (OldProperties != null)
			{
				if (OldProperties["DataCenterID"] != null)
				{
					var oldVal = (int) OldProperties["DataCenterID"];
					// Example: old 3, current 5 → the reliance to data center 3 is deleted and the
					// reliance to 5 is created. If both are 5, this comparison fails, so only the
					// creation below is sent. If the current value is null, the int? comparison is
					// unequal, so only the deletion is sent.
					if (oldVal != (int?)CurrentProperties["DataCenterID"])
					{
						//remove old reliance
						//old DataCenter removed (because the Cluster was moved to another DataCenter)
						var parentEntity1=new RelianceIndicationEntity("Orion.VIM.DataCenters", "DataCenterID", (int)OldProperties["DataCenterID"]);
						var indication1 = new AppStackRelianceIndication("System.InstanceDeleted", "Orion.Rely.VIM.ClustersRelyOnDataCenter", childEntity, parentEntity1);
						indication1.ReportIndication(false);
					}
				}
			}
			// This runs whether or not the old value differed, so an unchanged data center still
			// gets a creation indication.
			if (CurrentProperties["DataCenterID"] != null)
			{
				//add new reliance
				var parentEntity2 = new RelianceIndicationEntity("Orion.VIM.DataCenters", "DataCenterID", (int)CurrentProperties["DataCenterID"]);
				var indication2 = new AppStackRelianceIndication("System.InstanceCreated", "Orion.Rely.VIM.ClustersRelyOnDataCenter", childEntity, parentEntity2);
				indication2.ReportIndication(false);
			}
		}
	}
}
