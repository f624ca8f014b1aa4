using System.Collections.Concurrent;
namespace ValteMex.Orion.Pollers.Framework
{
	/// <summary>
	/// Registers the observer in the shared collection on construction and removes one entry on
	/// Dispose, so a using block bounds the subscription.
	/// </summary>
	public class AutoSubscriber<T> : System.IDisposable
	{
		private readonly System.Collections.Concurrent.IProducerConsumerCollection<System.IObserver<T>> container;

		private System.IObserver<T> observer;

		public AutoSubscriber(System.Collections.Concurrent.IProducerConsumerCollection<System.IObserver<T>> container, System.IObserver<T> observer)
		{
			if (container == null)
			{
				throw new System.ArgumentNullException("container");
			}
			if (observer == null)
			{
				throw new System.ArgumentNullException("observer");
			}
			this.container = container;
			this.observer = observer;
			// A collection that refuses the add fails construction here, so no instance exists for
			// an observer that was never added.
			if (!this.container.TryAdd(observer))
			{
				throw new System.InvalidOperationException("Can't subscribe observer");
			}
		}

		public void Dispose()
		{
			// TryTake removes whichever item the collection yields next, which for a shared bag or
			// queue need not be this observer; the taken item overwrites the stored field.
			if (!this.container.TryTake(out this.observer))
			{
				throw new System.InvalidOperationException("can't unsubscribe observer");
			}
		}
	}
}
