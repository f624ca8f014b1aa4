using System;
using System.Threading.Tasks;

using static ValteMex.Common.Diagnostics.PerformanceCounters;
using ValteMex.Net.ICMP;

namespace ValteMex.Orion.Pollers.Framework.ICMP
{
	/// <summary>
	/// IcmpPollerAsyncBase allows poll-plugin writers to create IcmpPollers with a solid base class.
	/// </summary>
	public abstract class IcmpPollerAsyncBase : PollerAsyncBase
	{
		/// <summary>
		/// Implemented by derived pollers; Globals and Settings are already set when it runs.
		/// </summary>
		protected abstract Task<PollerResultBase> DoPollAsync(PollerSettingsBase pollerSettings);

		public override async Task<PollerResultBase> DoPollAsync(GlobalSettingsBase globalSettings, SettingsBase nodeSettings,
																 PollerSettingsBase pollerSettings, ValteMex.Orion.Core.SharedCredentials.Credential credentials)
		{
			// Both settings are validated and stored before the try block, so a validation failure
			// reaches the caller rather than becoming a Failed result.
			Globals = SettingsHelper.ValidateGlobalSettings<IcmpGlobalSettings>(globalSettings);
			Settings = SettingsHelper.ValidateSettings<IcmpSettings>(nodeSettings);
			try
			{
				using (AvgTimeMeasure measure = PollerBasicPerfCounters.Instance.MeasureIcmpPollerDuration())
				{
					var result = await DoPollAsync(pollerSettings);
					// The duration is recorded only on success; when an exception is thrown,
					// RecordDuration is skipped.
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
		/// Deriving classes should call this method on start of their DoPoll function.
		/// It will log the poll, if debug is enabled.
		/// </summary>
		protected void LogPoll()
		{
			if (log.IsDebugEnabled)
				log.DebugFormat("DoPoll PollerType:{0} on IP:{1}, Port:{2}", Description.PollerType, Settings.TargetIP);
		}

		#region Echo

		/// <summary>
		/// Echo a ping.
		/// </summary>
		/// <returns>Response Time</returns>
		/// <exception cref="IcmpResponseException">Throws an IcmpResponseException if a non-success response is returned from the device.</exception>
		/// <exception cref="ArgumentNullException">Settings must be assigned.  Settings is assigned from the nodeSettings parameter for DoPoll.  If you are overriding LogPoll and inheriting from IcmpPollerBase, you must set the Settings property yourself.</exception>
		public Task<long> Echo()
		{
			// Settings is null only if DoPollAsync has not run, such as when this is called
			// outside a poll.
			if (Settings == null)
				throw new ArgumentNullException("Settings");

			return Echo(Settings.TargetIP);
		}

		/// <summary>
		/// Echo a ping
		/// </summary>
		/// <param name="targetIP">Endpoint IP address.</param>
		/// <returns>Response Time</returns>
		/// <exception cref="IcmpResponseException">Throws an IcmpResponseException if a non-success response is returned from the device.</exception>
		public Task<long> Echo(System.Net.IPAddress targetIP)
		{
			// Uses the global timeout, payload and retries; Globals must already be set by
			// DoPollAsync.
			return IcmpHelper.EchoAsync(Globals, targetIP);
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
