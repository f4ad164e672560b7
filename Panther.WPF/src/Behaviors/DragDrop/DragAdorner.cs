using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace Panther.WPF.Behaviors.DragDrop;

/// <summary>
/// The preview of the dragged data, drawn with the behaviour's DataTemplate at the pointer over the adorned
/// element. It adds itself to the layer when made; Destroy takes it off.
/// </summary>
public class DragAdorner : Adorner
{
    /// <summary>
    /// The layer the preview adds itself to. It may be null, and then the preview is never shown.
    /// </summary>
    private readonly AdornerLayer _adornerLayer;
    private readonly ContentPresenter _presenter;
    private double _left;
    private double _top;

    public DragAdorner(object data, DataTemplate dataTemplate, UIElement adornedElement, AdornerLayer adornerLayer)
        : base(adornedElement)
    {
        _adornerLayer = adornerLayer;
        // Hit testing passes through the preview, so drag and drop events reach the elements under
        // the pointer.
        IsHitTestVisible = false;
        _presenter = new ContentPresenter { Content = data, ContentTemplate = dataTemplate, Opacity = 0.7 };
        AddVisualChild(_presenter);
        _adornerLayer?.Add(this);
    }

    public void UpdatePosition(double left, double top)
    {
        _left = left;
        _top = top;
        _adornerLayer?.Update(AdornedElement);
    }

    public void Destroy()
    {
        _adornerLayer?.Remove(this);
    }

    protected override int VisualChildrenCount => 1;

    /// <summary>
    /// There is only one child, so the index is not checked.
    /// </summary>
    protected override Visual GetVisualChild(int index) => _presenter;

    protected override Size MeasureOverride(Size constraint)
    {
        _presenter.Measure(constraint);
        return _presenter.DesiredSize;
    }

    protected override Size ArrangeOverride(Size finalSize)
    {
        // The preview is placed at its own desired size at the origin, whatever the size of the
        // adorned element.
        _presenter.Arrange(new Rect(_presenter.DesiredSize));
        return finalSize;
    }

    public override GeneralTransform GetDesiredTransform(GeneralTransform transform)
    {
        var result = new GeneralTransformGroup();
        result.Children.Add(base.GetDesiredTransform(transform));
        // Added after the layer's own transform, so (_left, _top) is an offset from the adorned
        // element's top left. UpdatePosition asks the layer for this transform again.
        result.Children.Add(new TranslateTransform(_left, _top));
        return result;
    }
}
