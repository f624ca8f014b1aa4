using System;
using System.Net;
using static ValteMex.Common.Diagnostics.PerformanceCounters;

namespace ValteMex.Orion.Pollers.Framework.ICMP
{
	/// <summary>
	/// IcmpPollerBase allows poll-plugin writers to create IcmpPollers with a solid base class.
	/// </summary>
	public abstract class IcmpPollerBase : PollerBase
	{
		protected abstract PollerResultBase DoPoll(PollerSettingsBase pollerSettings);

		/// <summary>
		/// Synchronous counterpart of the async base, with the same order of validation, timing and
		/// error mapping.
		/// </summary>
		public override PollerResultBase DoPoll(GlobalSettingsBase globalSettings, SettingsBase nodeSettings, PollerSettingsBase pollerSettings, ValteMex.Orion.Core.SharedCredentials.Credential credentials)
		{
			// Validation happens outside the try block, so invalid settings throw to the caller.
			Globals = SettingsHelper.ValidateGlobalSettings<IcmpGlobalSettings>(globalSettings);
			Settings = SettingsHelper.ValidateSettings<IcmpSettings>(nodeSettings);
			try
			{
				using (AvgTimeMeasure measure = PollerBasicPerfCounters.Instance.MeasureIcmpPollerDuration())
				{
					var result = DoPoll(pollerSettings);
					// Runs only when DoPoll returns normally, so failed polls record no duration.
					RecordDuration(measure.Stop());
					return result;
				}
			}
			catch (IcmpResponseException e)
			{
				PollerBasicPerfCounters.Instance.IncrementIcmpPollerErrorCount();
				if (log.IsDebugEnabled)
					log.DebugFormat("ICMP Poller {0} on {1} failed: {2}", Description.PollerType, Settings.TargetIP, e.Message);

				PollerResultBase result = CreateResultInstance();
				result.Error = new ResultError(e.ErrorNumber);
				result.Outcome = ResultState.Failed;
				return result;
			}
			catch (Exception e)
			{
				PollerBasicPerfCounters.Instance.IncrementIcmpPollerErrorCount();
				if (log.IsErrorEnabled)
					log.ErrorFormat("ICMP Poller {0} on {1} failed: {2}", Description.PollerType, Settings.TargetIP, e.Message);

				PollerResultBase result = CreateResultInstance();
				result.Outcome = ResultState.Failed;
				result.Error = new ResultError(1, e.Message);
				return result;
			}
		}

		/// <summary>
		/// Provides access to the ICMP manager
		/// </summary>
		public IIcmpManager Manager
		{
			get
			{
				return IcmpHelper.Manager;
			}
		}

		/// <summary>
		/// The global settings.  These are assigned from the Globals passed into doPoll, potentially abstracted.
		/// </summary>
		protected IcmpGlobalSettings Globals { get; set; }
		/// <summary>
		/// Poller settings.  These are assigned from the settings passed into doPoll, potentially abstracted.
		/// </summary>
		protected IcmpSettings Settings { get; set; }
		/// <summary>
		/// Deriving classes should call this in method on start of their DoPoll function.
		/// It will log the poll, if debug is enabled.
		/// </summary>
		protected void LogPoll()
		{
			if (log.IsDebugEnabled)
				log.DebugFormat("DoPoll PollerType:{0} on IP:{1}, Port:{2}", Description.PollerType, Settings.TargetIP);
		}

		#region Echo

		/// <summary>
		/// Sends an ICMP ping packet returns the response time.  Must be run as root.
		/// </summary>
		/// <returns>Response Time</returns>
		/// <exception cref="IcmpResponseException">Unable to contact host.</exception>
		public long Echo()
		{
			// Pings Settings.TargetIP with retries; a null Settings throws ArgumentNullException.
			return IcmpHelper.Echo(Globals, Settings);
		}

		/// <summary>
		/// Sends an ICMP ping packet returns the response time.  Must be run as root.
		/// </summary>
		/// <param name="targetIP">IP to ping.</param>
		/// <returns>Response Time</returns>
		/// <exception cref="IcmpResponseException">Unable to contact host.</exception>
		public long Echo(IPAddress targetIP)
		{
			// Same retry rules, but aimed at an explicit address instead of the node's own.
			return IcmpHelper.Echo(targetIP, Globals);
		}

		/// <summary>
		/// You can override this method to record the number of ticks that was a result of a successful echo.
		/// </summary>
		/// <param name="elapsedTicks">Number of ticks recorded.</param>
		protected virtual void RecordDuration(long elapsedTicks)
		{
		}
		#endregion
	}
}
