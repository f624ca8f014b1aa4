/*
 * Turns create, delete and modify notices about cloud instances into CloudInstanceIndication
 * objects and passes each one to the base reporter's Report as a factory lambda. Each indication
 * builds a SWIS URI from the virtual machine id when it is constructed. It then exposes two bags.
 * The indication bag is the base bag plus the source type and URI. The source bag holds four fixed
 * keys, then the current properties merged flat, then the old properties nested under one key.
 */
using System;
using System.Collections.Generic;

using ValteMex.Orion.Core.Common.Indications;
using ValteMex.VIM.Common.Helpers;
using PropertyBag = ValteMex.InformationService.Contract2.PropertyBag;
using CloudInstanceIndication = ValteMex.VIM.Common.Notification.CloudInstanceIndication;

namespace ValteMex.VIM.Common.Notification
{
	public class CloudInstanceIndicationReporter : IndicationReporterBase<CloudInstanceIndication>, ICloudInstanceIndicationReporter
	{
		public CloudInstanceIndicationReporter() : base()
		{ }

		public CloudInstanceIndicationReporter(Action<CloudInstanceIndication> reportAction): base(reportAction)
		{ }

		public void ReportCloudInstanceCreated(int virtualMachineId, string instanceId, IDictionary<string, object> currentProperties)
		{
			// The lambda defers construction, including URI generation and the Cast of the
			// dictionary to a PropertyBag, until Report invokes it.
			Report(() => new CloudInstanceIndication(IndicationType.Create, virtualMachineId, instanceId, Cast(currentProperties)));
		}

		public void ReportCloudInstanceDeleted(int virtualMachineId, string instanceId)
		{
			// Both bags are null, so the source bag for a delete holds only the four fixed keys.
			Report(() => new CloudInstanceIndication(IndicationType.Delete, virtualMachineId, instanceId, null, null));
		}

		public void ReportCloudInstanceModified(int virtualMachineId, string instanceId, IDictionary<string, object> currentProperties, IDictionary<string, object> oldProperties)
		{
			Report(() => new CloudInstanceIndication(IndicationType.Modify, virtualMachineId, instanceId, Cast(currentProperties), Cast(oldProperties)));
		}

		public void ReportCloudInstanceModified(int virtualMachineId, string instanceId, string propertyName, object currentPropertyValue, object oldPropertyValue)
		{
			// Each bag holds the one named property. For example, ("State", "running", "stopped")
			// gives current {State: running} and old {State: stopped}. The source bag then gets
			// State=running and PreviousProperties={State: stopped}.
			Report(() => new CloudInstanceIndication(IndicationType.Modify, virtualMachineId, instanceId, new PropertyBag() {{propertyName, currentPropertyValue}}, new PropertyBag() {{propertyName, oldPropertyValue}}));
		}
	}

	public class CloudInstanceIndication : Indication
	{
		private readonly int _virtualMachineId;
		private readonly string _instanceId;
		private readonly string _sourceInstanceUri;

		/// <summary>
		/// These hide the base Indication members with PropertyBag-typed ones.
		/// GetSourceInstanceProperties below reads these, not the base ones.
		/// </summary>
		public new PropertyBag CurrentProperties { get; protected set; }
		public new PropertyBag OldProperties { get; protected set; }

		public CloudInstanceIndication(IndicationType indicationType, int virtualMachineId, string instanceId, PropertyBag currentProperties = null, PropertyBag oldProperties = null) : base(indicationType)
		{
			_virtualMachineId = virtualMachineId;
			_instanceId = instanceId;
			// The URI is keyed by the virtual machine id, not the instance id. It is computed once
			// and shared by both property methods.
			_sourceInstanceUri = VimSwisHelper.GenerateSwisUri("Orion.Cloud.Aws.Instances", "VirtualMachineId", _virtualMachineId);

			CurrentProperties = currentProperties;
			OldProperties = oldProperties;
		}

		public override PropertyBag GetIndicationProperties()
		{
			// The base bag is extended rather than replaced, so the base indication keys stay
			// alongside the two source keys.
			var indicationProperties = base.GetIndicationProperties();

			indicationProperties.Add("SourceInstanceType", "Orion.Cloud.Aws.Instances");
			indicationProperties.Add("SourceInstanceUri", _sourceInstanceUri);

			return indicationProperties;
		}

		public override PropertyBag GetSourceInstanceProperties()
		{
			var sourceInstanceProperties = new PropertyBag()
			{
				{"InstanceType", "Orion.Cloud.Aws.Instances"},
				{"Uri", _sourceInstanceUri},
				{"VirtualMachineId", _virtualMachineId},
				{"InstanceId", _instanceId}
			};

			if (CurrentProperties != null)
			{
				// Current properties are merged flat into the payload; a key equal to one of the
				// four fixed keys is skipped so the fixed values above stand.
				foreach (var currentProperty in CurrentProperties)
				{
					if (!sourceInstanceProperties.ContainsKey(currentProperty.Key))
						sourceInstanceProperties.Add(currentProperty.Key, currentProperty.Value);
				}
			}

			if (OldProperties != null)
			{
				// The old values are nested as a single value rather than merged flat. Their keys
				// can therefore repeat current property names without clashing.
				sourceInstanceProperties.Add("PreviousProperties", OldProperties);
			}

			return sourceInstanceProperties;
		}
	}
}
