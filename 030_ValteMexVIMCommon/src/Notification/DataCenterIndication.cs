/*
 * Builds a data center indication with the same shape as the cluster one, minus reliance
 * reporting. Current and old bags come from DataCenter models. The source bag carries the data
 * center id, type, URI and Object* copies of the current values. The URI is either supplied or
 * generated lazily from the id.
 */
using System;

using PropertyBag = ValteMex.InformationService.Contract2.PropertyBag;
using ValteMex.Orion.Core.Common.Indications;
using ValteMex.VIM.Common.Helpers;
using ValteMex.VIM.Common.Models;

namespace ValteMex.VIM.Common.Notification
{
	public sealed class DataCenterIndication : VimIndicationBase
	{
		private int _dataCenterId;
		private string _dataCenterUri;

		public DataCenterIndication(IndicationType indicationType, int dataCenterId, string dataCenterUri = null): base(indicationType)
		{
			_dataCenterId = dataCenterId;
			_dataCenterUri = dataCenterUri;
		}

		public DataCenterIndication(IndicationType indicationType, DataCenter dataCenter, string dataCenterUri = null): base(indicationType)
		{
			// The check runs before dataCenter.ID is read.
			if (dataCenter == null) throw new ArgumentNullException("dataCenter");

			_dataCenterId = dataCenter.ID;
			_dataCenterUri = dataCenterUri;
			CurrentProperties = GetDataCenterProperties(dataCenter);
		}

		public DataCenterIndication(IndicationType indicationType, DataCenter dataCenter, DataCenter oldDataCenter, string dataCenterUri = null)
			: base(indicationType)
		{
			if (dataCenter == null) throw new ArgumentNullException("dataCenter");
			// Both models are needed because the old bag is built by the same helper.
			if (oldDataCenter == null) throw new ArgumentNullException("oldDataCenter");

			_dataCenterId = dataCenter.ID;
			_dataCenterUri = dataCenterUri;
			CurrentProperties = GetDataCenterProperties(dataCenter);
			OldProperties = GetDataCenterProperties(oldDataCenter);
		}

		public override PropertyBag GetSourceInstanceProperties()
		{
			var sourceInstanceProperties = new PropertyBag()
				{
					{ "InstanceType", SourceInstanceType },
					{ "Uri", SourceInstanceUri },
					{"DataCenterID", _dataCenterId}
				};
			// Without a current bag, for example after the id-only constructor, only the three
			// fixed keys and the base's changed properties go out.
			if (CurrentProperties != null)
			{
				sourceInstanceProperties["ObjectManagedObjectID"] = CurrentProperties["ManagedObjectID"];
				sourceInstanceProperties["ObjectName"] = CurrentProperties["Name"];
				sourceInstanceProperties["ObjectStatus"] = CurrentProperties["Status"];
			}
			AddChangedProperties(sourceInstanceProperties);
			return sourceInstanceProperties;
		}

		private PropertyBag GetDataCenterProperties(DataCenter dataCenter)
		{
			// ManagedStatus is stored twice, the second time under Status. That is the key
			// GetSourceInstanceProperties reads into ObjectStatus.
			var sourceInstanceProperties = new PropertyBag
				{
					{ "ManagedObjectID", dataCenter.ManagedObjectID },
					{ "VCenterID", dataCenter.VCenterID },
					{ "Name", dataCenter.Name },
					{ "ConfigStatus", dataCenter.ConfigStatus },
					{ "OverallStatus", dataCenter.OverallStatus },
					{ "ManagedStatus", (int)dataCenter.ManagedStatus },
					{"Status", (int)dataCenter.ManagedStatus}
				};
			return sourceInstanceProperties;
		}

		public override string SourceInstanceType
		{
			get { return "Orion.VIM.DataCenters"; }
		}

		public override string SourceInstanceUri
		{
			get
			{
				// A supplied URI wins. Otherwise the URI is generated once on the first read and
				// cached.
				return _dataCenterUri ?? (_dataCenterUri = VimSwisHelper.GenerateSwisUri("Orion.VIM.DataCenters",
					 "DataCenterID", _dataCenterId));
			}
		}
	}
}
