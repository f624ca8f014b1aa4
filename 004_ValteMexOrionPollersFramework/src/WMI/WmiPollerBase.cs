/*
 * Base for WMI pollers. The public DoPoll stores the validated global settings, node settings and
 * credential, then runs the subclass's protected DoPoll through RunDoPoll inside a
 * performance-counter timing scope. On success the elapsed ticks go to RecordDuration, a no-op
 * hook that subclasses may override. WMI exceptions raise the WMI poller error counter and become
 * a Failed result; other exceptions propagate.
 */
using System.Management;
using static ValteMex.Common.Diagnostics.PerformanceCounters;
using ValteMex.Net.WMI;
using ValteMex.Orion.Core.SharedCredentials;
using ValteMex.Orion.Core.SharedCredentials.Credentials;

namespace ValteMex.Orion.Pollers.Framework.WMI
{
	public abstract class WmiPollerBase : PollerBase
	{
		/// <summary>
		/// Set once in the constructor; the parameterless constructor leaves PollerType and
		/// ResultType empty.
		/// </summary>
		private readonly PollerDescription descriptionInternal;

		public IWmiManager Manager => WmiHelper.Manager;

		protected WmiGlobalSettings Globals { get; set; }

		protected WmiSettings Settings { get; set; }

		protected UsernamePasswordCredential Credentials { get; set; }

		public override PollerDescription Description => descriptionInternal;

		public WmiPollerBase()
			: this(string.Empty, string.Empty)
		{
		}

		public WmiPollerBase(string pollerType, string resultType)
		{
			descriptionInternal = new PollerDescription
			{
				PollerType = pollerType,
				ResultType = resultType
			};
		}

		protected abstract PollerResultBase DoPoll(PollerSettingsBase pollerSettings);

		/// <summary>
		/// Must run before DoPoll or CreateWmiRequest reads Globals, Settings or Credentials.
		/// DoPoll calls it before the try, so a validation error escapes without becoming a failed
		/// result.
		/// </summary>
		protected void SetPameters(GlobalSettingsBase globalSettings, SettingsBase nodeSettings, Credential credentials)
		{
			Globals = SettingsHelper.ValidateGlobalSettings<WmiGlobalSettings>(globalSettings);
			Settings = SettingsHelper.ValidateSettings<WmiSettings>(nodeSettings);
			Credentials = SettingsHelper.ValidateCredentials<UsernamePasswordCredential>(credentials);
		}

		public override PollerResultBase DoPoll(GlobalSettingsBase globalSettings, SettingsBase nodeSettings, PollerSettingsBase pollerSettings, Credential credentials)
		{
			SetPameters(globalSettings, nodeSettings, credentials);
			try
			{
				using (AvgTimeMeasure avgTimeMeasure = PollerBasicPerfCounters.Instance.MeasureWmiPollerDuration())
				{
					PollerResultBase result = RunDoPoll(pollerSettings);
					// Stop is reached only on success; if RunDoPoll throws, the using block still
					// disposes the measure, but RecordDuration is skipped.
					RecordDuration(avgTimeMeasure.Stop());
					return result;
				}
			}
			catch (WmiHostNotRespondingException ex)
			{
				PollerBasicPerfCounters.Instance.IncrementWmiPollerErrorCount();
				if (PollerBase.log.IsDebugEnabled)
				{
					PollerBase.log.DebugFormat("WMI Poller {0} on {1} failed: {2}", Description.PollerType, Settings.TargetIP, ex.Message);
				}
				return CreateFailedResult(ex.ErrorNumber, ex.Message);
			}
			catch (WmiExceptionBase ex2)
			{
				PollerBasicPerfCounters.Instance.IncrementWmiPollerErrorCount();
				if (PollerBase.log.IsErrorEnabled)
				{
					PollerBase.log.ErrorFormat("WMI Poller {0} on {1} failed: {2}", Description.PollerType, Settings.TargetIP, ex2.Message);
				}
				return CreateFailedResult(ex2.ErrorNumber, ex2.Message);
			}
		}

		protected PollerResultBase CreateFailedResult(uint errorNumber, string errorMessage)
		{
			PollerResultBase pollerResultBase = CreateResultInstance();
			pollerResultBase.Error = new ResultError(errorNumber, errorMessage);
			pollerResultBase.Outcome = ResultState.Failed;
			return pollerResultBase;
		}

		/// <summary>
		/// Logs before and after the subclass poll; a null result is logged as No-Result and
		/// returned unchanged.
		/// </summary>
		protected PollerResultBase RunDoPoll(PollerSettingsBase pollerSettings)
		{
			if (PollerBase.log.IsDebugEnabled)
			{
				PollerBase.log.DebugFormat("Begin WmiPoll for Node:{0} Pollertype:{1}", Settings.TargetIP, descriptionInternal.PollerType);
			}
			PollerResultBase pollerResultBase = DoPoll(pollerSettings);
			if (PollerBase.log.IsDebugEnabled)
			{
				PollerBase.log.DebugFormat("End WmiPoll for Node:{0} Pollertype:{1} Result:{2}", Settings.TargetIP, descriptionInternal.PollerType, (pollerResultBase != null) ? pollerResultBase.ToString() : "No-Result");
			}
			return pollerResultBase;
		}

		protected virtual void RecordDuration(long elapsedTicks)
		{
		}

		protected WmiRequest CreateWmiRequest(ObjectQuery query)
		{
			// A null query is replaced with an empty ObjectQuery because
			// WmiHelper.CreateWmiRequest throws on null.
			query = (query ?? new ObjectQuery());
			return WmiHelper.CreateWmiRequest(query, Globals, Settings, Credentials);
		}

		protected void LogPoll()
		{
			if (PollerBase.log.IsDebugEnabled)
			{
				PollerBase.log.DebugFormat("DoPoll PollerType:{0} on IP:{1}", Description.PollerType, Settings.TargetIP);
			}
		}

		protected void LogPoll(string oid)
		{
			if (PollerBase.log.IsDebugEnabled)
			{
				PollerBase.log.DebugFormat("DoPoll PollerType:{0} on IP:{1}, OID:{2}", Description.PollerType, Settings.TargetIP, oid);
			}
		}
	}
}
