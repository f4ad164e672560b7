/*
 * Maps each window, window source and label of a DeviceConfiguration by FullName to its
 * DeviceModel. The map is built on the first lookup, and it can be searched with a character span
 * without allocating a string. Every member takes the same lock, and that lock allows re-entry,
 * which lets Lookup call InitCache while already holding it.
 */
using Panther.Core.Model;

namespace Panther.Core.Devices;

public class DeviceModelObjectCache
{
    private readonly Lock _locker = new();
    private          Dictionary<string, DeviceModel> _cache;

    public DeviceConfiguration Configuration { get; set; }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public object? Lookup(ReadOnlySpan<char> value)
    {
        using Lock.Scope _ = _locker.EnterScope();
        InitCache();

        if (_cache.GetAlternateLookup<ReadOnlySpan<char>>().TryGetValue(value, out DeviceModel o))
        {
            return o;
        }

        return null;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public void InitCache()
    {
        using Lock.Scope _ = _locker.EnterScope();

        if (_cache != null)
        {
            return;
        }

        _cache = new Dictionary<string, DeviceModel>();

        foreach (Window w in Configuration.Windows)
        {
            AddItem(w);
        }

        foreach (IWindowSource item in Configuration.AllWindowSourcesIncludingInvalidMaps)
        {
            AddItem((DeviceModel)item);
        }

        foreach (Label label in Configuration.Labels)
        {
            AddItem(label);
        }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    private void AddItem(DeviceModel obj)
    {
        var key = obj.FullName;
        // The indexer replaces an entry whose FullName is already present instead of throwing, so
        // a source or label overrides a window of the same name.
        _cache[key!] = obj;
    }

    /// <summary>
    /// Taken under the lock; the next lookup rebuilds from the current configuration.
    /// </summary>
    public void ResetCache()
    {
        using Lock.Scope _ = _locker.EnterScope();
        _cache?.Clear();
        _cache = null;
    }
}
