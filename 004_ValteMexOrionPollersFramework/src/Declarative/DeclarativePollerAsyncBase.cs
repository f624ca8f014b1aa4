/*
 * Async poller base that builds its description from the subclass's PollerType and optional
 * ProgressType, and creates results through TResult's parameterless constructor.
 */
using ValteMex.Common.Diagnostics;

namespace ValteMex.Orion.Pollers.Framework.Declarative
{
	public abstract class DeclarativePollerAsyncBase<TResult> : PollerAsyncBase where TResult : DeclarativePollerResultBase, new()
	{
		public abstract string PollerType { get; }

		public virtual string ProgressType
		{
			get { return null; }
		}

		public override PollerDescription Description
		{
			// ResultType is the name of the shared base result type, not TResult.
			get { return new PollerDescription { ProgressType = this.ProgressType, PollerType = this.PollerType, ResultType = typeof(DeclarativePollerResultBase).Name }; }
		}

		protected override PollerResultBase CreateResultInstance()
		{
			return new TResult();
		}
	}
}
