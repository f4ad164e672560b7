using System.Collections.Concurrent;
using System.ComponentModel;

namespace Panther.Core.MVVM
{
    /// <summary>
    /// One shared PropertyChangedEventArgs per property name, so raising a change allocates nothing.
    /// </summary>
    public static class PropertyChangedEventArgsCache
    {
        private static readonly ConcurrentDictionary<string, PropertyChangedEventArgs> _cache = new ConcurrentDictionary<string, PropertyChangedEventArgs>();

        public static PropertyChangedEventArgs GetOrCreate(string propertyName)
        {
            return _cache.GetOrAdd(propertyName ?? string.Empty, name => new PropertyChangedEventArgs(name));
        }
    }
}
