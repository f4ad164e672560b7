/*
 * Draws a one-pixel outline around the adorned element's rendered bounds, and the outline's
 * opacity pulses between 0.5 and 1 forever. The adorner adds itself to the given layer when
 * constructed and stays there until Destroy removes it.
 */
using System;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace Panther.WPF.Behaviors.DragDrop;

public class ReplaceAdorner : Adorner
{
    private readonly AdornerLayer _adornerLayer;
    private readonly Pen _pen;
    private readonly Brush _brush;

    public ReplaceAdorner(UIElement adornedElement, AdornerLayer adornerLayer)
        : base(adornedElement)
    {
        // Hit testing is off so mouse and drag events go through the outline to the element
        // beneath.
        IsHitTestVisible = false;
        _adornerLayer = adornerLayer;
        _adornerLayer.Add(this);
        // FindResource throws if the key is missing, and a resource that is not a SolidColorBrush
        // leaves null here, so the next line throws.
        var resource = Application.Current.FindResource("TabItem.Selected.Foreground") as SolidColorBrush;
        // A new brush is built from the resource colour so the animation runs on a brush of its
        // own, not on the shared resource.
        _brush = new SolidColorBrush(resource.Color);
        _pen = new Pen(_brush, 1.0);
        var animation = new DoubleAnimation(0.5, 1, new Duration(TimeSpan.FromSeconds(0.5)))
        {
            AutoReverse = true,
            RepeatBehavior = RepeatBehavior.Forever
        };
        _pen.Brush.BeginAnimation(Brush.OpacityProperty, animation);
    }

    protected override void OnRender(DrawingContext drawingContext)
    {
        var adornedElementRectWidth = AdornedElement.RenderSize.Width;
        var adornedElementRectHeight = AdornedElement.RenderSize.Height;
        var renderRect = new Rect(0.0, 0.0, adornedElementRectWidth, adornedElementRectHeight);
        drawingContext.DrawRectangle(null, _pen, renderRect);
    }

    public void Destroy()
    {
        _adornerLayer.Remove(this);
    }
}
