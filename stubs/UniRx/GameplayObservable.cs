// Stand-in for the UniRx members the gameplay scripts use: Observable.EveryUpdate (the frame count,
// once a frame on the engine loop) and TakeWhile, called as an extension or in static form. The
// namespace UniRx.Triggers is only named.
using System;

namespace UniRx.Triggers
{
}

namespace UniRx
{
    public static partial class Observable
    {
        private sealed class EveryUpdateObservable : IObservable<long>
        {
            public IDisposable Subscribe(IObserver<long> observer)
            {
                var subscription = new BooleanDisposable();
                long frame = 0;
                MainThreadDispatcher.EveryFrame(() =>
                {
                    if (subscription.IsDisposed) return false;
                    observer.OnNext(frame++);
                    return !subscription.IsDisposed;
                });
                return subscription;
            }
        }

        private sealed class TakeWhileObservable<T> : IObservable<T>
        {
            private readonly IObservable<T> source;
            private readonly Func<T, bool> predicate;

            public TakeWhileObservable(IObservable<T> source, Func<T, bool> predicate)
            {
                this.source = source;
                this.predicate = predicate;
            }

            public IDisposable Subscribe(IObserver<T> observer)
            {
                var own = new BooleanDisposable();
                IDisposable upstream = null;
                bool done = false;
                upstream = source.Subscribe(new AnonymousObserver<T>(value =>
                {
                    if (done || own.IsDisposed) return;
                    if (predicate(value))
                    {
                        observer.OnNext(value);
                        return;
                    }
                    done = true;
                    upstream?.Dispose();
                    observer.OnCompleted();
                }, observer.OnError, () =>
                {
                    if (done) return;
                    done = true;
                    observer.OnCompleted();
                }));
                if (done) upstream.Dispose();
                return new AnonymousDisposable(() =>
                {
                    own.Dispose();
                    upstream.Dispose();
                });
            }
        }

        private sealed class AnonymousDisposable : IDisposable
        {
            private Action dispose;

            public AnonymousDisposable(Action dispose)
            {
                this.dispose = dispose;
            }

            public void Dispose()
            {
                Action call = dispose;
                dispose = null;
                call?.Invoke();
            }
        }

        /// <summary>Raises the count of frames since the subscription (from 0) once a frame.</summary>
        public static IObservable<long> EveryUpdate()
        {
            return new EveryUpdateObservable();
        }

        /// <summary>Passes values on while the predicate holds; the first that fails ends the sequence.</summary>
        public static IObservable<T> TakeWhile<T>(this IObservable<T> source, Func<T, bool> predicate)
        {
            return new TakeWhileObservable<T>(source, predicate);
        }
    }
}
