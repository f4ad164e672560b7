using Panther.Core.ViewModels;

namespace Panther.WPF.Behaviors;

/// <summary>
/// Keeps at most one editor item highlighted: highlighting an item clears the one before it, and null clears the
/// highlight (the wall editor does so when it is left).
/// </summary>
public static class EditorItemHighlightManager
{
    private static EditorItemViewModel _highlighted;

    public static void SetHighlightedItem(EditorItemViewModel item)
    {
        if (_highlighted != null && _highlighted != item)
        {
            _highlighted.IsHighlighted = false;
        }
        _highlighted = item;
        if (item != null)
        {
            item.IsHighlighted = true;
        }
    }
}
