using System.Collections;
using System.Collections.Generic;

namespace Panther.Core.Devices.Checkers
{
    /// <summary>
    /// One aliasable item as the set an alias check leaves out, so an item never clashes with its
    /// own alias.
    /// </summary>
    public class CantoAliasable<T> : IEnumerable<T>
    {
        private readonly T _item;

        public CantoAliasable(T item)
        {
            _item = item;
        }

        public IEnumerator<T> GetEnumerator()
        {
            yield return _item;
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
