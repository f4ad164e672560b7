/*
 * Keeps an expanded flag per key, with five named sections preset to true. Reading a key that was
 * never set returns false, and assigning adds the key or overwrites its value.
 */
using System.Collections.Generic;

namespace Panther.WPF.Controls;

public class PropertyExpanderGroup
{
    public PropertyExpanderGroup()
    {
        this["Map"] = true;
        this["Common"] = true;
        this["MarkerAppearance"] = true;
        this["MarkerText"] = true;
        this["MarkerAlignment"] = true;
    }

    public Dictionary<object, bool> expandStates = new();

    public bool this[object key]
    {
        get
        {
            if (!expandStates.ContainsKey(key)) return false;
            return expandStates[key];
        }
        set
        {
            if (!expandStates.ContainsKey(key)) expandStates.Add(key, value);
            expandStates[key] = value;
        }
    }
}
