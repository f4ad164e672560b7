using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Panther.WPF.Controls;

/// <summary>
/// A Border that, with UseDashedBorder, draws its sides as dashed lines in DashedBorderBrush (each side as thick
/// as BorderThickness gives it) instead of the solid border.
/// </summary>
public class DashedBorder : Border
{
    /// <summary>
    /// Every property here is AffectsRender, so a change redraws the border.
    /// </summary>
    public static readonly DependencyProperty UseDashedBorderProperty =
        DependencyProperty.Register(nameof(UseDashedBorder), typeof(bool), typeof(DashedBorder),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsRender));

    public static readonly DependencyProperty DashedBorderBrushProperty =
        DependencyProperty.Register(nameof(DashedBorderBrush), typeof(Brush), typeof(DashedBorder),
            new FrameworkPropertyMetadata(Brushes.Gray, FrameworkPropertyMetadataOptions.AffectsRender));

    public static readonly DependencyProperty StrokeDashArrayProperty =
        DependencyProperty.Register(nameof(StrokeDashArray), typeof(DoubleCollection), typeof(DashedBorder),
            new FrameworkPropertyMetadata(new DoubleCollection { 2, 2 }, FrameworkPropertyMetadataOptions.AffectsRender));

    public bool UseDashedBorder
    {
        get => (bool)GetValue(UseDashedBorderProperty);
        set => SetValue(UseDashedBorderProperty, value);
    }

    public Brush DashedBorderBrush
    {
        get => (Brush)GetValue(DashedBorderBrushProperty);
        set => SetValue(DashedBorderBrushProperty, value);
    }

    public DoubleCollection StrokeDashArray
    {
        get => (DoubleCollection)GetValue(StrokeDashArrayProperty);
        set => SetValue(StrokeDashArrayProperty, value);
    }

    protected override void OnRender(DrawingContext dc)
    {
        if (!UseDashedBorder)
        {
            base.OnRender(dc);
            return;
        }

        // The dashed path skips base.OnRender, so the background has to be filled here, over the
        // whole render size.
        if (Background != null)
        {
            dc.DrawRectangle(Background, null, new Rect(RenderSize));
        }
        var t = BorderThickness;
        var w = RenderSize.Width;
        var h = RenderSize.Height;
        // Each line runs down the middle of its side's band, half a thickness in. A pen of that
        // thickness then covers exactly the band: Left 4 is drawn at x = 2 and covers 0 to 4.
        DrawSide(dc, t.Left, new Point(t.Left / 2, 0), new Point(t.Left / 2, h));
        DrawSide(dc, t.Right, new Point(w - t.Right / 2, 0), new Point(w - t.Right / 2, h));
        DrawSide(dc, t.Top, new Point(0, t.Top / 2), new Point(w, t.Top / 2));
        DrawSide(dc, t.Bottom, new Point(0, h - t.Bottom / 2), new Point(w, h - t.Bottom / 2));
    }

    private void DrawSide(DrawingContext dc, double thickness, Point from, Point to)
    {
        // A side of zero or negative thickness is not drawn, so BorderThickness can turn off
        // single sides.
        if (thickness <= 0)
        {
            return;
        }
        // Dash and gap lengths scale with the pen thickness. The default {2, 2} on a 3-wide side
        // gives dashes and gaps of 6.
        var pen = new Pen(DashedBorderBrush, thickness) { DashStyle = new DashStyle(StrokeDashArray, 0) };
        dc.DrawLine(pen, from, to);
    }
}
