/*
 * Base for SNMP volume pollers that first checks that the stored index still points at the
 * expected volume. It reads the description at that index in the HOST-RESOURCES storage table and,
 * if the text differs or the read fails with one specific error number, walks the table for a row
 * with the same description. A match updates both the settings and the result index before the
 * subclass DoPoll runs; no match fails the poll.
 */
using System;
using System.Linq;
using ValteMex.Orion.Core.Pollers.Volumes.Results;
using ValteMex.Orion.Core.Pollers.Volumes.Settings;
using ValteMex.Orion.Pollers.Framework;
using ValteMex.Orion.Pollers.Framework.SNMP;

namespace ValteMex.Orion.Core.Pollers.Volumes.SNMP
{
	public abstract class VolumePollerBase<TResult> : SnmpPollerBase where TResult : SnmpVolumeResult, new()
	{
		private readonly PollerDescription descriptionInternal;

		protected SnmpVolumePollerSetting PollerSettings { get; set; }

		public VolumePollerBase(string pollerType)
		{
			// An empty type is rejected as well as null, and both raise ArgumentNullException.
			if (string.IsNullOrEmpty(pollerType)) {
				throw new ArgumentNullException("pollerType");
			}
			this.descriptionInternal = new PollerDescription {
				PollerType = pollerType,
				ResultType = typeof(TResult).Name
			};
		}

		protected override PollerResultBase DoPoll(PollerSettingsBase pollerSettings)
		{
			PollerSettings = SettingsHelper.ValidatePollerSettings<SnmpVolumePollerSetting>(pollerSettings);
			bool isRediscoveryNeeded = false;
			try {
				// Descriptions are trimmed before the comparison, so trailing spaces from the
				// agent do not force a rediscovery.
				string descriptor = GetOid("1.3.6.1.2.1.25.2.3.1.3." + PollerSettings.VolumeIndex).Value.Trim();
				isRediscoveryNeeded = descriptor != PollerSettings.VolumeDescription;
			}
			catch (SnmpResponseException ex) {
				// Only this error number triggers rediscovery; any other SNMP error is rethrown.
				if (ex.ErrorNumber == 31002u) { isRediscoveryNeeded = true; } else { throw; }
			}
			var result = new TResult();
			if (isRediscoveryNeeded) {
				int newVolumeIndex;
				if (!DoRediscovery(out newVolumeIndex)) {
					result.VolumeIndex = 0;
					result.Outcome = ResultState.Failed;
					return result;
				}
				// Writing the index back to PollerSettings is what makes the subclass DoPoll read
				// the new row.
				result.VolumeIndex = PollerSettings.VolumeIndex = newVolumeIndex;
			}
			DoPoll(ref result);
			return result;
		}

		protected abstract void DoPoll(ref TResult result);

		public override PollerDescription Description
		{
			get { return descriptionInternal; }
		}

		protected override PollerResultBase CreateResultInstance()
		{
			return new TResult();
		}

		protected bool DoRediscovery(out int volumeIndex)
		{
			// The first row whose trimmed description equals the stored one wins, so duplicate
			// descriptions resolve to whichever row the walk returns first.
			var resultOID = GetSubTree("1.3.6.1.2.1.25.2.3.1.3.").FirstOrDefault(n => n.Value.Trim() == PollerSettings.VolumeDescription);
			if (resultOID != null) {
				volumeIndex = SnmpHelper.GetIndexFromOid(resultOID);
			} else {
				volumeIndex = 0;
				return false;
			}
			return true;
		}

		protected override void RecordDuration(long elapsedTicks)
		{
			base.RecordDuration(elapsedTicks);
			PollerPerfCounters.Instance.IncreaseAvgSnmpVolumePollerDuration(elapsedTicks);
		}
	}
}
