/*
 * Shows a dotted rectangle the size of a dragged item, taken from a view model created from the
 * item's data. SetPosition moves the rectangle so it is centered on the given point, then asks the
 * adorner layer to redraw it.
 */
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using Panther.Core.Model;
using Panther.Core.ViewModels;

namespace Panther.WPF.Controls;

public class DragAdorner : Adorner
{
    private readonly AdornerLayer _adornerLayer;

    // Dragging variables
    private double _left;
    private readonly EditorItemViewModel _item;
    private double _top;

    public DragAdorner(UIElement adornedElement, AdornerLayer adornerLayer, IPlaceableItem data) :
        base(adornedElement)
    {
        _adornerLayer = adornerLayer;

        _item = Core.Providers.ObjectCreator.CreateAndStart<EditorItemViewModel>(new { data });
        _left = _item.Left;
        _top = _item.Top;
    }

    protected override void OnRender(DrawingContext drawingContext)
    {
        var pen = new Pen(Application.Current.FindResource("AccentColor") as SolidColorBrush, 1);
        pen.DashStyle = DashStyles.Dot;

        // The 1 added to width and height makes the outline one unit larger than the item on each
        // axis, using the AccentColor application resource.
        drawingContext.DrawRectangle(
            null,
            pen,
            new Rect(_left, _top, _item.Width + 1, _item.Height + 1));
    }

    /// <summary>
    /// Centers on the pointer: an item 40 wide and 20 tall at (100, 50) gives left 80 and top 40.
    /// With a null layer the position is stored but no redraw is requested.
    /// </summary>
    public void SetPosition(double left, double top)
    {
        _left = left - _item.Width / 2;
        _top = top - _item.Height / 2;
        _adornerLayer?.Update(AdornedElement);
    }
}
