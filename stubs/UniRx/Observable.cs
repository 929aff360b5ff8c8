// Stand-in for UniRx's frame-polled observables: ObserveEveryValueChanged, Subscribe and AddTo;
// Observable.EveryUpdate (the frame count, once a frame on the engine loop) and TakeWhile, called as
// an extension or in static form. The namespace UniRx.Triggers is only named.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace UniRx
{
    /// <summary>
    /// Runs the per-frame work of the observables from a hidden object on the engine loop. An
    /// action that returns false is dropped.
    /// </summary>
    internal sealed class MainThreadDispatcher : MonoBehaviour
    {
        private static MainThreadDispatcher instance;
        private static readonly List<Func<bool>> actions = new List<Func<bool>>();

        public static void EveryFrame(Func<bool> action)
        {
            if (instance == null)
            {
                // The engine loop was reset (or this is the first use): the old run's work is dropped.
                actions.Clear();
                var holder = new GameObject("MainThreadDispatcher");
                DontDestroyOnLoad(holder);
                instance = holder.AddComponent<MainThreadDispatcher>();
            }
            actions.Add(action);
        }

        private void Update()
        {
            foreach (Func<bool> action in actions.ToList())
            {
                bool keep;
                try
                {
                    keep = action();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    keep = false;
                }
                if (!keep) actions.Remove(action);
            }
        }
    }

    internal sealed class AnonymousObserver<T> : IObserver<T>
    {
        private readonly Action<T> onNext;
        private readonly Action<Exception> onError;
        private readonly Action onCompleted;

        public AnonymousObserver(Action<T> onNext, Action<Exception> onError, Action onCompleted)
        {
            this.onNext = onNext;
            this.onError = onError;
            this.onCompleted = onCompleted;
        }

        public void OnNext(T value)
        {
            onNext?.Invoke(value);
        }

        public void OnError(Exception error)
        {
            if (onError == null) throw error;
            onError(error);
        }

        public void OnCompleted()
        {
            onCompleted?.Invoke();
        }
    }

    /// <summary>
    /// Sends the selected value when subscribed, then each frame in which it differs from the last
    /// one sent; completes when the source is a destroyed Unity object.
    /// </summary>
    internal sealed class EveryValueChangedObservable<TSource, TProperty> : IObservable<TProperty> where TSource : class
    {
        /// <summary>
        /// Held by a strong reference, so a plain (non-Unity) source never completes the sequence,
        /// unlike UniRx, which keeps such a source by a weak reference and completes once it has
        /// been collected.
        /// </summary>
        private readonly TSource source;
        private readonly Func<TSource, TProperty> propertySelector;
        private readonly IEqualityComparer<TProperty> comparer;

        public EveryValueChangedObservable(TSource source, Func<TSource, TProperty> propertySelector, IEqualityComparer<TProperty> comparer)
        {
            this.source = source;
            this.propertySelector = propertySelector;
            this.comparer = comparer ?? EqualityComparer<TProperty>.Default;
        }

        private bool SourceGone()
        {
            return source == null || source is UnityEngine.Object unityObject && unityObject == null;
        }

        public IDisposable Subscribe(IObserver<TProperty> observer)
        {
            var subscription = new BooleanDisposable();
            if (SourceGone())
            {
                observer.OnCompleted();
                return subscription;
            }
            TProperty last = propertySelector(source);
            observer.OnNext(last);
            MainThreadDispatcher.EveryFrame(() =>
            {
                if (subscription.IsDisposed) return false;
                if (SourceGone())
                {
                    observer.OnCompleted();
                    return false;
                }
                TProperty current = propertySelector(source);
                if (!comparer.Equals(last, current))
                {
                    last = current;
                    observer.OnNext(current);
                }
                return !subscription.IsDisposed;
            });
            return subscription;
        }
    }

    public sealed class BooleanDisposable : IDisposable
    {
        public bool IsDisposed { get; private set; }

        public void Dispose()
        {
            IsDisposed = true;
        }
    }

    public static class ObserveExtensions
    {
        public static IObservable<TProperty> ObserveEveryValueChanged<TSource, TProperty>(this TSource source,
            Func<TSource, TProperty> propertySelector, IEqualityComparer<TProperty> comparer = null) where TSource : class
        {
            return new EveryValueChangedObservable<TSource, TProperty>(source, propertySelector, comparer);
        }
    }

    public static class ObservableExtensions
    {
        public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext)
        {
            return source.Subscribe(new AnonymousObserver<T>(onNext, null, null));
        }

        public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext, Action onCompleted)
        {
            return source.Subscribe(new AnonymousObserver<T>(onNext, null, onCompleted));
        }
    }

    public static class DisposableExtensions
    {
        public static T AddTo<T>(this T disposable, CompositeDisposable container) where T : IDisposable
        {
            container.Add(disposable);
            return disposable;
        }

        /// <summary>Disposes once the game object of the component is destroyed.</summary>
        public static T AddTo<T>(this T disposable, Component gameObjectComponent) where T : IDisposable
        {
            return AddTo(disposable, gameObjectComponent == null ? null : gameObjectComponent.gameObject);
        }

        /// <summary>Disposes once the game object is destroyed.</summary>
        public static T AddTo<T>(this T disposable, GameObject gameObject) where T : IDisposable
        {
            if (gameObject == null)
            {
                disposable.Dispose();
                return disposable;
            }
            // Polls once a frame, so the disposal comes on the first dispatcher frame after the
            // object is destroyed, unlike UniRx, which disposes from the object's own OnDestroy.
            MainThreadDispatcher.EveryFrame(() =>
            {
                if (gameObject != null) return true;
                disposable.Dispose();
                return false;
            });
            return disposable;
        }
    }

    public static class Observable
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

namespace UniRx.Triggers
{
}
