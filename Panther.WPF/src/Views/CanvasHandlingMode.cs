/*
 * The canvas interaction states: none, panning, zooming, or panning through a button.
 */
namespace Panther.WPF.Views;

public enum CanvasHandlingMode
{
    None,
    Panning,
    Zooming,
    PanningButton
}
