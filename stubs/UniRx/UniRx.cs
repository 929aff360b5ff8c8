// Stand-in for the UniRx reactive extensions package: what the scripts in the build call of it.
using System;
using System.Collections.Generic;

namespace UniRx
{
    public class CompositeDisposable : IDisposable
    {
        private readonly List<IDisposable> items = new List<IDisposable>();

        public void Add(IDisposable item)
        {
            items.Add(item);
        }

        public void Clear()
        {
            foreach (IDisposable item in items.ToArray()) item.Dispose();
            items.Clear();
        }

        public void Dispose()
        {
            Clear();
        }
    }
}
