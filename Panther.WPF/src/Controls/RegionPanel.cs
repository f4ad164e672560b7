/*
 * Places children in one horizontal row, 160 units apart and centred on the panel's origin, each
 * at its own desired size.
 */
using System.Windows;
using System.Windows.Controls;

namespace Panther.WPF.Controls;

public class RegionPanel : Panel
{
    public double Step => 160;
    protected override Size MeasureOverride(Size availableSize)
    {
        // Infinite space lets each child report its natural size, which arrangement then uses.
        foreach (UIElement child in Children)
            child.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));

        return base.MeasureOverride(availableSize);
    }
    protected override Size ArrangeOverride(Size finalSize)
    {
        if (Children.Count == 0) return finalSize;
        // Example with three children: -160*3/2 + 80 = -160, so centres fall at -160, 0 and 160.
        var x  = - Step * InternalChildren.Count / 2 + Step / 2;
        foreach (UIElement uiElement in InternalChildren)
        {
            // Top is 20 - h/2, so every child's centre sits at y = 20.
            uiElement.Arrange(new Rect(new Point(x - uiElement.DesiredSize.Width / 2, - Step / 2 - uiElement.DesiredSize.Height / 2 + 100),uiElement.DesiredSize));
            x += Step;
        }

        return finalSize;
    }
        
}
