/*
 * Registers an observer in a shared producer-consumer collection for as long as this token lives:
 * the constructor adds it and Dispose removes one matching entry. Both steps use only the
 * collection's TryAdd and TryTake, so the container itself holds the subscription list.
 */
using System.Collections.Concurrent;
namespace ValteMex.Orion.Pollers.Framework
{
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
			// A refused add becomes an exception, so a subscriber that finishes construction has
			// its observer in the container.
			if (!this.container.TryAdd(observer))
			{
				throw new System.InvalidOperationException("Can't subscribe observer");
			}
		}

		public void Dispose()
		{
			// The collection is drained and every item except one entry of this observer is added
			// back in the order it was taken.
			var taken = new System.Collections.Generic.List<System.IObserver<T>>();
			System.IObserver<T> item;
			while (this.container.TryTake(out item))
			{
				taken.Add(item);
			}
			bool removed = false;
			foreach (var other in taken)
			{
				// Matching is by reference, not Equals, and only the first match is dropped, so an
				// observer subscribed twice keeps one entry.
				if (!removed && object.ReferenceEquals(other, this.observer))
				{
					removed = true;
					continue;
				}
				this.container.TryAdd(other);
			}
			// Throws when no entry matched, which includes a second Dispose once the entry is
			// already gone.
			if (!removed)
			{
				throw new System.InvalidOperationException("can't unsubscribe observer");
			}
		}
	}
}
