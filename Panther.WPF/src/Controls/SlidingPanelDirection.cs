/*
 * Marks whether a sliding panel moves horizontally or vertically.
 */
namespace Panther.WPF.Controls;

public enum SlidingPanelDirection
{
    Horizontal,
    Vertical
}
