/*
 * Adds one ICMP node record to each discovered endpoint that carries an ICMP protocol context.
 * ShouldExecuteSafe limits the step to endpoints with that context. ExecuteSafe then attaches the
 * node details and a pollers feature to the endpoint itself and records an outcome on it.
 */
using System;
using ValteMex.Orion.Core.Common.i18n;
using ValteMex.Orion.Core.DiscoveryPlugin.Features;
using ValteMex.Orion.Core.Models.DiscoveredObjects;
using ValteMex.Orion.Core.Models.Enums;
using ValteMex.Orion.Core.Strings;
using ValteMex.Orion.Discovery.Contract;
using ValteMex.Orion.Discovery.Contract.Enums;
using ValteMex.Orion.Discovery.Contract.Features;
using ValteMex.Orion.Discovery.Contract.Inventory;
using ValteMex.Orion.Discovery.Contract.Protocols;

namespace ValteMex.Orion.Core.DiscoveryPlugin.Activities
{
	/// <summary>
	/// Inventory step that adds ICMP node details to endpoints reachable via ICMP
	/// </summary>
	public class IcmpNodeInventoryStep : InventoryStepConditional
	{
		/// <summary>
		/// Features are attached to the endpoint itself, not to a child element of it.
		/// </summary>
		protected override DiscoveredElement GetTargetElement(DiscoveredEndpoint endpoint)
		{
			return endpoint;
		}

		public override void ExecuteSafe(ActivityContext activityContext, DiscoveredEndpointSafe endpoint)
		{
			if (activityContext == null) throw new ArgumentNullException("activityContext");
			if (endpoint == null) throw new ArgumentNullException("endpoint");

			try
			{
				// If the endpoint already has an ICMP details feature, it is reported as
				// DuplicateOrAlreadyManaged and no second node is added.
				if (endpoint.GetFirstFeatureOfType<DiscoveredIcmpNodeDetails>() == null)
				{
					// The scope makes the machine type resource string resolve in the primary
					// locale rather than the thread's current one.
					using (LocaleThreadState.EnsurePrimaryLocale())
					{
						endpoint.AddFeature(new DiscoveredIcmpNodeDetails()
							{
								Node = new DiscoveredNode
									{
										SubType = DiscoveredNodeSubType.ICMP,
										IP = endpoint.IPAddress,
										MachineType = Resources.DISCOVERYPLUGIN_TMR002_Unknown_MachineType
									}
							});
					}
					// An existing pollers feature is reused rather than replaced.
					endpoint.GetFirstFeatureOfTypeOrAddNew(() => new DiscoveredNodePollers());

					endpoint.AddActivityResult(GetBasicResult(DiscoveryOutcome.Success));
				}
				else
				{
					endpoint.AddActivityResult(GetBasicResult(DiscoveryOutcome.DuplicateOrAlreadyManaged));
				}
			}
			catch (Exception ex)
			{
				// Any failure becomes an OtherError result carrying the exception message, so the
				// exception does not propagate to the caller.
				endpoint.AddActivityResult(GetBasicResult(DiscoveryOutcome.OtherError, ex.Message));
			}
		}

		/// <summary>
		/// Returns false if endpoint does not have any Icmp protocol capabilities
		/// </summary>
		public override bool ShouldExecuteSafe(DiscoveredEndpointSafe endpoint)
		{
			return endpoint.GetFirstProtocolOfType<DiscoveredIcmpContext>() != null;
		}

		public override Type[] PublishedResultTypes
		{
			get { return new Type[] { }; }
		}

		public override Type[] RequestedResultTypes
		{
			// Declares that this step consumes the ICMP context that ShouldExecuteSafe checks for;
			// it publishes no result types.
			get { return new Type[] { typeof(DiscoveredIcmpContext) }; }
		}
	}
}
