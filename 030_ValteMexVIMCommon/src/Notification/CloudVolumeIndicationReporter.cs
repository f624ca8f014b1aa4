/*
 * Mirrors the cloud instance reporter for cloud volumes. The reporter wraps each create, delete or
 * modify call in a CloudVolumeIndication factory and hands it to the base Report. The indication
 * keeps the volume id, disk identifier and source class name, and builds its SWIS URI from the
 * volume id when it is constructed. Its indication bag and source bag are keyed by the string
 * constants in CloudVolumeIndicationProperties. Current properties are merged flat into the source
 * bag, and old ones are nested under PreviousProperties.
 */
using System;
using System.Collections.Generic;

using ValteMex.Orion.Core.Common.Indications;
using ValteMex.VIM.Common.Helpers;
using PropertyBag = ValteMex.InformationService.Contract2.PropertyBag;
using CloudVolumeIndication = ValteMex.VIM.Common.Notification.CloudVolumeIndication;

namespace ValteMex.VIM.Common.Notification
{
	public class CloudVolumeIndicationReporter : IndicationReporterBase<CloudVolumeIndication>, ICloudVolumeIndicationReporter
	{
		public CloudVolumeIndicationReporter() : base()
		{ }

		public CloudVolumeIndicationReporter(Action<CloudVolumeIndication> reportAction): base(reportAction)
		{ }
		
		public void ReportCloudVolumeCreate(int id, string diskIdentifier, string sourceClassName, IDictionary<string, object> currentProperties)
		{
			// Cast converts each dictionary to the PropertyBag the constructor takes. Construction
			// runs only when Report invokes the lambda.
			Report(() => new CloudVolumeIndication(IndicationType.Create, id, diskIdentifier, sourceClassName, Cast(currentProperties)));
		}

		public void ReportCloudVolumeDelete(int id, string diskIdentifier, string sourceClassName)
		{
			// Both bags are left at their null defaults, so the source bag for a delete holds only
			// the five fixed keys.
			Report(() => new CloudVolumeIndication(IndicationType.Delete, id, diskIdentifier, sourceClassName));
		}

		public void ReportCloudVolumeModified(int id, string diskIdentifier, string sourceClassName, IDictionary<string, object> currentProperties, IDictionary<string, object> oldProperties)
		{
			Report(() => new CloudVolumeIndication(IndicationType.Modify, id, diskIdentifier, sourceClassName, Cast(currentProperties), Cast(oldProperties)));
		}
	}

	public class CloudVolumeIndication : Indication
	{
		private readonly int _volumeId;
		private readonly string _sourceVolumeUri;
		private readonly string _diskIdentifier;
		private readonly string _sourceClassName;

		/// <summary>
		/// These hide the base Indication members. Only these PropertyBag-typed ones are read in
		/// GetSourceInstanceProperties.
		/// </summary>
		public new PropertyBag CurrentProperties { get; protected set; }
		public new PropertyBag OldProperties { get; protected set; }

		public CloudVolumeIndication(IndicationType indicationType, int volumeId, string diskIdentifier, 
			string sourceClassName, PropertyBag currentProperties = null, PropertyBag oldProperies = null) : base(indicationType)
		{
			_volumeId = volumeId;
			_diskIdentifier = diskIdentifier;
			// The URI key column is the Id constant with the volume id. The same string is reused
			// in both bags.
			_sourceVolumeUri = VimSwisHelper.GenerateSwisUri("Orion.Cloud.Aws.Volumes", CloudVolumeIndicationProperties.Id, _volumeId);
			_sourceClassName = sourceClassName;

			CurrentProperties = currentProperties;
			OldProperties = oldProperies;
		}

		public override PropertyBag GetIndicationProperties()
		{
			var indicationProperties = base.GetIndicationProperties();
			// The key names come from the constants class, so both bags spell them the same way.
			indicationProperties.Add(CloudVolumeIndicationProperties.SourceInstanceType, "Orion.Cloud.Aws.Volumes");
			indicationProperties.Add(CloudVolumeIndicationProperties.SourceInstanceUri, _sourceVolumeUri);
			return indicationProperties;
		}

		public override PropertyBag GetSourceInstanceProperties()
		{
			// The five fixed keys come first; the current properties are added after them.
			var sourceInstanceProperties = new PropertyBag()
			{ 
				{ CloudVolumeIndicationProperties.InstanceType, "Orion.Cloud.Aws.Volumes" },
				{ CloudVolumeIndicationProperties.Uri, _sourceVolumeUri},
				{ CloudVolumeIndicationProperties.Id, _volumeId},
				{ CloudVolumeIndicationProperties.DiskIdentifier, _diskIdentifier },
				{ CloudVolumeIndicationProperties.SourceClassName, _sourceClassName }
			};

			if (CurrentProperties != null)
			{
				foreach (var currentProperty in CurrentProperties)
				{
					// Unlike the cloud instance indication, there is no ContainsKey check here. A
					// current property named like a fixed key, such as Id, is passed to Add while
					// that key is already present.
					sourceInstanceProperties.Add(currentProperty.Key, currentProperty.Value);
				}
			}
			if (OldProperties != null)
			{
				// The old bag is stored as one nested value, so its keys never collide with the
				// flat current keys.
				sourceInstanceProperties.Add(CloudVolumeIndicationProperties.PreviousProperties, OldProperties);
			}

			return sourceInstanceProperties;
		}
	}

	/// <summary>
	/// Key strings for the volume bags. The indication builds both of its bags from these constants
	/// instead of inline literals.
	/// </summary>
	public class CloudVolumeIndicationProperties
	{
		public const string SourceInstanceType = "SourceInstanceType";
		public const string SourceInstanceUri = "SourceInstanceUri";
		public const string PreviousProperties = "PreviousProperties";
		public const string Id = "Id";
		public const string DiskIdentifier = "DiskIdentifier";
		public const string TypeId = "TypeId";
		public const string VirtualMachineId = "VirtualMachineId";
		public const string Size = "Size";
		public const string Status = "Status";
		public const string State = "State";
		public const string InstanceType = "InstanceType";
		public const string Uri = "Uri";
		public const string SourceClassName = "SourceClassName";
	}
}
