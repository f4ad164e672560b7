using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace Panther.WPF.Behaviors.DragDrop;

/// <summary>
/// The insertion mark of a list drop: a line along the top (left, when horizontal) or bottom (right) edge of the
/// item the drop would go before or after. It adds itself to the layer when made; Destroy takes it off.
/// </summary>
public class InsertAdorner : Adorner
{
    private readonly AdornerLayer _adornerLayer;
    private readonly bool _isHorizontal;
    private readonly Pen _pen;
    private bool _isTopHalf;

    public InsertAdorner(bool isTopHalf, bool isHorizontal, UIElement adornedElement, AdornerLayer adornerLayer)
        : base(adornedElement)
    {
        _isTopHalf = isTopHalf;
        _isHorizontal = isHorizontal;
        _adornerLayer = adornerLayer;
        IsHitTestVisible = false;
        var brush = Application.Current?.TryFindResource("AccentColor") as Brush ?? Brushes.DodgerBlue;
        _pen = new Pen(brush, 2);
        _adornerLayer?.Add(this);
    }

    public void UpdatePosition(bool isTopHalf)
    {
        if (_isTopHalf == isTopHalf)
        {
            return;
        }
        _isTopHalf = isTopHalf;
        _adornerLayer?.Update(AdornedElement);
    }

    public void Destroy()
    {
        _adornerLayer?.Remove(this);
    }

    protected override void OnRender(DrawingContext drawingContext)
    {
        var size = AdornedElement.RenderSize;
        if (_isHorizontal)
        {
            var x = _isTopHalf ? 0 : size.Width;
            drawingContext.DrawLine(_pen, new Point(x, 0), new Point(x, size.Height));
        }
        else
        {
            var y = _isTopHalf ? 0 : size.Height;
            drawingContext.DrawLine(_pen, new Point(0, y), new Point(size.Width, y));
        }
    }
}
