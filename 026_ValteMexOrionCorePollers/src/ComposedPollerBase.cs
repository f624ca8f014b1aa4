/*
 * Runs a list of fallback pollers in order and returns the first result the subclass accepts.
 * DoPoll first checks that every child poller reports the same result type name as this composite,
 * then polls each one in turn. Exceptions and rejected results are logged at debug level, and the
 * next poller is tried. When none succeeds, a new TResult marked Failed is returned.
 */
using System;
using ValteMex.Logging;
using ValteMex.Orion.Core.SharedCredentials;
using ValteMex.Orion.Pollers.Framework;

namespace ValteMex.Orion.Core.Pollers
{
	public abstract class ComposedPollerBase<TResult> : IPoller where TResult : PollerResultBase, new()
	{
		private static readonly Log log = new Log();

		public abstract IPoller[] Pollers { get; }

		/// <summary>
		/// A null or empty name throws ArgumentNullException; the name becomes PollerType and
		/// appears in every Description.
		/// </summary>
		public ComposedPollerBase(string name)
		{
			if (string.IsNullOrEmpty(name))
			{
				throw new ArgumentNullException("name");
			}
			this.PollerType = name;
		}

		public string PollerType { get; private set; }

		/// <summary>
		/// Subclasses can override this to judge a result by its position in Pollers. By default
		/// only a Success outcome counts, and a null result throws, which DoPoll catches as a
		/// failed attempt.
		/// </summary>
		public virtual bool IsValidResult(int pollerIndex, TResult result)
		{
			if (result == null)
			{
				throw new ArgumentNullException("result");
			}
			return result.Outcome == ResultState.Success;
		}

		public PollerResultBase DoPoll(GlobalSettingsBase globalSettings, SettingsBase nodeSettings,
			PollerSettingsBase pollerSettings, Credential credentials)
		{
			if (Pollers == null || Pollers.Length == 0)
			{
				throw new ArgumentNullException("Pollers", "There's no pollers to compose");
			}

			// All children are checked before any polling, so one mismatched type aborts the whole
			// call with ArgumentException.
			string expectedResultType = Description.ResultType;
			foreach (IPoller poller in Pollers)
			{
				string realResultType = poller.Description.ResultType;
				if (expectedResultType != realResultType)
				{
					throw new ArgumentException(
						string.Format("Expected result type [{0}] but is was [{1}]", expectedResultType, realResultType),
						"Pollers");
				}
			}

			for (int i = 0; i < Pollers.Length; ++i)
			{
				IPoller poller = Pollers[i];
				try
				{
					var result = poller.DoPoll(globalSettings, nodeSettings, pollerSettings, credentials);
					// A result that is not a TResult makes the cast throw; the catch below logs it
					// and moves on.
					if (IsValidResult(i, (TResult)result))
					{
						return result;
					}

					log.DebugFormat("ComposedPoller {0} failed", poller.Description.PollerType);
				}
				catch (Exception ex)
				{
					log.Debug(string.Format("ComposedPoller {0} failed in exception", poller.Description.PollerType), ex);
				}
			}

			return new TResult() {Outcome = ResultState.Failed};
		}

		public void Cancel()
		{
		}

		public PollerDescription Description
		{
			get { return new PollerDescription() {PollerType = PollerType, ResultType = typeof(TResult).Name}; }
		}
	}
}
