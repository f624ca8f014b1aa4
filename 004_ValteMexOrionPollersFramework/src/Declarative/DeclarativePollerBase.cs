/*
 * Synchronous poller base that builds its description from PollerType and the optional
 * ProgressType, and creates results by instantiating TResult.
 */
using ValteMex.Common.Diagnostics;

namespace ValteMex.Orion.Pollers.Framework.Declarative
{
	public abstract class DeclarativePollerBase<TResult> : PollerBase where TResult : DeclarativePollerResultBase, new()
	{
		public abstract string PollerType { get; }

		public virtual string ProgressType
		{
			get { return null; }
		}

		public override PollerDescription Description
		{
			// ResultType names the shared base class rather than TResult, so every subclass
			// reports the same value here.
			get { return new PollerDescription { ProgressType = this.ProgressType, PollerType = this.PollerType, ResultType = typeof(DeclarativePollerResultBase).Name }; }
		}

		protected override PollerResultBase CreateResultInstance()
		{
			return new TResult();
		}
	}
}
