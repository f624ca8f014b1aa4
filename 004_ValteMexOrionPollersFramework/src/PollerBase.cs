/*
 * Synchronous counterpart of the async poller base: derived classes implement DoPoll, the
 * description and the result factory, and can read CancelPending, which Cancel sets and nothing
 * here clears.
 */
using ValteMex.Logging;
using ValteMex.Orion.Core.SharedCredentials;

namespace ValteMex.Orion.Pollers.Framework
{
	public abstract class PollerBase : IPoller
	{
		protected static readonly Log log = new Log();

		private volatile bool cancelPending;

		public bool CancelPending
		{
			get
			{
				return this.cancelPending;
			}
			private set
			{
				this.cancelPending = value;
			}
		}

		public abstract PollerDescription Description { get; }

		public abstract PollerResultBase DoPoll(GlobalSettingsBase globalSettings, SettingsBase nodeSettings, PollerSettingsBase pollerSettings, Credential credentials);

		public virtual void Cancel()
		{
			this.CancelPending = true;
		}

		public PollerResultBase CreateDefaultResultInstance()
		{
			return this.CreateResultInstance();
		}

		/// <summary>
		/// Reached publicly through CreateDefaultResultInstance, which adds no logic of its own.
		/// </summary>
		protected abstract PollerResultBase CreateResultInstance();
	}
}
