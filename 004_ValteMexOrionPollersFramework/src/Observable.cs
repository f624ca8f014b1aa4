/*
 * Minimal subject that sends each value, error or completion to every observer in a concurrent
 * bag. Enumerating a ConcurrentBag works on a snapshot, so an observer added during a broadcast is
 * not called in that round, and the order of calls is not fixed. An exception thrown by one
 * observer stops delivery to the rest.
 */
using System;
using System.Collections.Concurrent;

namespace ValteMex.Orion.Pollers.Framework
{
    public class Observable<T> : IObservable<T>
    {
        private readonly ConcurrentBag<IObserver<T>> observers = new ConcurrentBag<IObserver<T>>();

        public void OnNext(T value)
        {
            foreach (var observer in observers)
            {
                observer.OnNext(value);
            }
        }

        public void OnError(Exception error)
        {
            foreach (var observer in observers)
            {
                observer.OnError(error);
            }
        }

        public void OnCompleted()
        {
            foreach (var observer in observers)
            {
                observer.OnCompleted();
            }
        }

        public IDisposable Subscribe(IObserver<T> observer)
        {
            // The bag is handed to AutoSubscriber together with the observer; this class never
            // adds to the bag itself.
            return new AutoSubscriber<T>(observers, observer);
        }
    }
}
